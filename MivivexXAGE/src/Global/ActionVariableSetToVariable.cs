/*
 * Describes a deprecated action that copies one object's variable into another object's variable,
 * saved in a binary form and shown as a readable line. The reader constructor and WriteToBinary
 * must keep the same order: setter, variable, desired object, desired variable, then the type
 * string. getID turns the same four fields into text, using placeholders where a field is null.
 */
using System;
using System.IO;

namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// Deprecated copy of one object's variable into another's.
    /// </summary>
    public class ActionVariableSetToVariable : GAction
    {
        //CONSTANTS
        public const int BIC = 560;


        public AItemObject setter;
        public AItemVariable variable;
        public AItemObject desiredObj;
        public AItemVariable desiredVar;

        public ActionVariableSetToVariable()
            : base("VARIABLESETTOVARIABLE")
        {
        }


        public ActionVariableSetToVariable(BinaryReader br)
        {
            // The four items are read in the same order they are written.
            setter = (AItemObject)AItem.CreateFromBinary(br);
            // Each cast throws if the stored item is of another kind, so only these item types may
            // sit in these slots.
            variable = (AItemVariable)AItem.CreateFromBinary(br);
            desiredObj = (AItemObject)AItem.CreateFromBinary(br);
            desiredVar = (AItemVariable)AItem.CreateFromBinary(br);
            type = br.ReadString();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            // The tag lets a caller pick this type; the BinaryReader constructor starts reading
            // after it.
            bw.Write(BIC);

            // Null fields are replaced by empty items and kept, so the reader always finds four
            // items and writing also changes this object.
            if (setter == null)
                setter = new AItemObject();
            setter.WriteToBinary(bw);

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
                if (setter != null)
                    desiredVarObj = setter.objectID;

                string desiredVar = "<variable>";
                if (variable != null)
                    desiredVar = Variable.GetReadableVariable(variable.str);

                // These locals share the fields' names, so the fields are reached through this.
                string desiredObj = "<object/character>";
                if (this.desiredObj != null)
                    desiredObj = this.desiredObj.objectID;

                string desiredObjVar = "<variable>";
                if (this.desiredVar != null)
                    desiredObjVar = Variable.GetReadableVariable(this.desiredVar.str);

                // For example: "hero's gold is set to chest's gold".
                rVal = "" + desiredVarObj + "'s " + desiredVar + " is set to " + desiredObj + "'s " + desiredObjVar;

                return "DEPRECATED: " + rVal;
            }
        }

    }

}
