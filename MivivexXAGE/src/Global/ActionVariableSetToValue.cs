/*
 * Represents setting an object's variable to a value. It is stored as an object item, a variable
 * item and a value item before the type string, and read back in the same order. Its description
 * is the plain set sentence with "DEPRECATED: " in front.
 */
using System;
using System.IO;

namespace Mivivex.XAGE.Global
{
    public class ActionVariableSetToValue : GAction
    {
        //CONSTANTS
        public const int BIC = 559;


        public AItemObject setter;
        public AItemVariable variable;
        public AItem variableValue = new AItem();

        public ActionVariableSetToValue()
            : base("VARIABLESETTOVALUE")
        {
        }

        /// <summary>
        /// The caller reads the action code. setter and variable are cast and throw
        /// InvalidCastException on a mismatch, while variableValue accepts any item.
        /// </summary>
        public ActionVariableSetToValue(BinaryReader br)
        {
            setter = (AItemObject)AItem.CreateFromBinary(br);
            variable = (AItemVariable)AItem.CreateFromBinary(br);
            variableValue = AItem.CreateFromBinary(br);
            type = br.ReadString();
        }

        /// <summary>
        /// Null fields are replaced with default items before writing, so they stay non-null
        /// afterwards.
        /// </summary>
        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);

            if (setter == null)
                setter = new AItemObject();
            setter.WriteToBinary(bw);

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
                if (setter != null)
                    desiredVarObj = setter.objectID;

                string desiredVar = "<variable>";
                if (variable != null)
                    desiredVar = Variable.GetReadableVariable(variable.str);

                string varA = "<value>";
                if (variableValue != null)
                    varA = variableValue.ToString();
                if (varA == String.Empty)
                    varA = "<value>";

                // Example: "ego" with value "5" gives "DEPRECATED: ego's <name> is set to 5". A
                // value whose text is empty shows "<value>".
                rVal = "" + desiredVarObj + "'s " + desiredVar + " is set to " + varA;

                return "DEPRECATED: " + rVal;
            }
        }

    }

}
