/*
 * Represents an object's variable changing by a value. It is written as an object item, a variable
 * item and a value item before the type string, and read back in that order. getID puts
 * "DEPRECATED: " in front of its description.
 */
using System;
using System.IO;

namespace Mivivex.XAGE.Global
{
    public class ActionVariableChangeByValue : GAction
    {
        //CONSTANTS
        public const int BIC = 556;


        public AItemObject changer;
        public AItemVariable variable;
        /// <summary>
        /// Starts as a bare item, so getID and WriteToBinary begin from a non-null value; the
        /// binary constructor replaces it.
        /// </summary>
        public AItem variableValue = new AItem();

        public ActionVariableChangeByValue()
            : base("VARIABLECHANGEBYVALUE")
        {
        }

        public ActionVariableChangeByValue(BinaryReader br)
        {
            // Only variableValue may be any item kind. The other two casts throw
            // InvalidCastException on a mismatch.
            changer = (AItemObject)AItem.CreateFromBinary(br);
            variable = (AItemVariable)AItem.CreateFromBinary(br);
            variableValue = AItem.CreateFromBinary(br);
            type = br.ReadString();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);

            if (changer == null)
                changer = new AItemObject();
            changer.WriteToBinary(bw);

            if (variable == null)
                variable = new AItemVariable();
            variable.WriteToBinary(bw);

            if (variableValue == null)
                variableValue = new AItem();
            variableValue.WriteToBinary(bw);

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

                string varA = "<value>";
                if (variableValue != null)
                    varA = variableValue.ToString();
                // An item whose text is empty also falls back to "<value>". Example: "ego" with
                // value "3" gives "DEPRECATED: ego's <name> changes by 3".
                if (varA == String.Empty)
                    varA = "<value>";

                rVal = "DEPRECATED: " + desiredVarObj + "'s " + desiredVar + " changes by " + varA;

                return rVal;
            }
        }
    }

}
