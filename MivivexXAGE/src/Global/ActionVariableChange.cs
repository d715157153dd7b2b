/*
 * Represents changing an owner's variable by a value using one of four compound operators. It is
 * stored as the owner item, the variable item, the operator string and the value item, followed by
 * the type string. getID maps the operator text to words; any other text, including empty text,
 * leaves the "<changeType>" placeholder.
 */
using System;
using System.IO;

namespace Mivivex.XAGE.Global
{
    public class ActionVariableChange : GAction
    {
        //CONSTANTS
        public const int BIC = 555;

        public AItem changer;
        public AItemVariable variable;
        public AItemBasicString changeType;
        /// <summary>
        /// Starts as a bare item; the binary constructor overwrites it with whatever the stream
        /// holds.
        /// </summary>
        public AItem byItem = new AItem();

        public ActionVariableChange()
            : base("VARCHANGE")
        {
        }

        public ActionVariableChange(BinaryReader br)
        {
            // changer and byItem are not cast, so they accept any item kind. variable and
            // changeType must match their types, or the cast throws.
            changer = AItem.CreateFromBinary(br);
            variable = (AItemVariable)AItem.CreateFromBinary(br);
            changeType = (AItemBasicString)AItem.CreateFromBinary(br);
            byItem = AItem.CreateFromBinary(br);
            type = br.ReadString();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);

            if (changer == null)
                changer = new AItem();
            changer.WriteToBinary(bw);

            if (variable == null)
                variable = new AItemVariable();
            variable.WriteToBinary(bw);

            if (changeType == null)
                changeType = new AItemBasicString();
            changeType.WriteToBinary(bw);

            if (byItem == null)
                byItem = new AItem();
            byItem.WriteToBinary(bw);

            if (type == null)
                type = String.Empty;
            bw.Write(type);
        }

        public override string getID
        {
            get
            {
                string rVal = null;

                string desiredVarObj = "<item>";
                if (changer != null)
                    desiredVarObj = changer.ToString();

                string desiredVar = "<variable>";
                if (variable != null)
                    desiredVar = Variable.GetReadableVariable(variable.str);

                string varA = "<value>";
                if (byItem != null)
                    varA = byItem.ToString();
                if (varA == String.Empty)
                    varA = "<value>";

                string changeTypeStr = "<changeType>";
                if (changeType != null)
                {
                    // Example: owner "ego", operator "+=" and value "5" give "ego's <name>
                    // increases by 5", where the name comes from Variable.GetReadableVariable.
                    switch (changeType.str)
                    {
                        case "+=": changeTypeStr = "increases by"; break;
                        case "-=": changeTypeStr = "decreases by"; break;
                        case "*=": changeTypeStr = "is multiplied by"; break;
                        case "/=": changeTypeStr = "is divided by"; break;

                    }
                }

                rVal = desiredVarObj + "'s " + desiredVar + " " + changeTypeStr + " " + varA;

                return rVal;
            }
        }
    }
}
