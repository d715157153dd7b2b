/*
 * Represents one object's variable changing by the value of another object's variable. It is
 * stored as two object-and-variable pairs, the target pair first and the source pair second, then
 * the type string. Reading follows the same order after the caller has consumed the action code.
 * getID describes both pairs and marks the action as deprecated.
 */
using System;
using System.IO;

namespace Mivivex.XAGE.Global
{
    public class ActionVariableChangeByVariable : GAction
    {
        //CONSTANTS
        public const int BIC = 557;


        public AItemObject changer;
        public AItemVariable variable;
        public AItemObject desiredObj;
        public AItemVariable desiredVar;

        public ActionVariableChangeByVariable()
            : base("VARIABLECHANGEBYVARIABLE")
        {
        }

        /// <summary>
        /// All four slots are cast, so each must hold an item of exactly the expected kind, or
        /// InvalidCastException is thrown.
        /// </summary>
        public ActionVariableChangeByVariable(BinaryReader br)
        {
            changer = (AItemObject)AItem.CreateFromBinary(br);
            variable = (AItemVariable)AItem.CreateFromBinary(br);
            desiredObj = (AItemObject)AItem.CreateFromBinary(br);
            desiredVar = (AItemVariable)AItem.CreateFromBinary(br);
            type = br.ReadString();
        }

        /// <summary>
        /// Nulls are replaced by empty items before writing, which leaves every field non-null
        /// afterwards.
        /// </summary>
        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);

            if (changer == null)
                changer = new AItemObject();
            changer.WriteToBinary(bw);

            if (variable == null)
                variable = new AItemVariable();
            variable.WriteToBinary(bw);

            if (desiredObj == null)
                desiredObj = new AItemObject();
            desiredObj.WriteToBinary(bw);

            if (desiredVar == null)
                desiredVar = new AItemVariable();
            desiredVar.WriteToBinary(bw);

            if (type == null)
                type = String.Empty;
            bw.Write(type);
        }

        public override string getID
        {
            get
            {
                string rVal = null;

                string desiredVarObj = "<object/character>";
                if (changer != null)
                    desiredVarObj = changer.objectID;

                string desiredVar = "<variable>";
                if (variable != null)
                    desiredVar = Variable.GetReadableVariable(variable.str);

                // The locals desiredObj and desiredVar hide the fields of the same names, so the
                // fields are reached through this.
                string desiredObj = "<object/character>";
                if (this.desiredObj != null)
                    desiredObj = this.desiredObj.objectID;

                string desiredObjVar = "<variable>";
                if (this.desiredVar != null)
                    desiredObjVar = Variable.GetReadableVariable(this.desiredVar.str);

                // Example: target object "ego" and source object "bank" give "DEPRECATED: ego's
                // <name> changes by bank's <name>", with each name from GetReadableVariable.
                rVal = "DEPRECATED: " + desiredVarObj + "'s " + desiredVar + " changes by " + desiredObj + "'s " + desiredObjVar;

                return rVal;
            }
        }
    }

}
