/*
 * Represents setting a variable owned by an item to a value. It is written as owner, variable and
 * value items followed by the type string, and read back in that order. getID leaves the owner out
 * of its description when the owner is an object item whose room ID is "LOCAL".
 */
using System;
using System.IO;

namespace Mivivex.XAGE.Global
{
    public class ActionVariableSet : GAction
    {
        //CONSTANTS
        public const int BIC = 558;

        public AItem setter;
        public AItemVariable variable;
        public AItem toItem = new AItem();

        public ActionVariableSet()
            : base("VARSET")
        {
        }

        public ActionVariableSet(BinaryReader br)
        {
            // setter and toItem accept any item kind. variable must be an AItemVariable, or the
            // cast throws.
            setter = AItem.CreateFromBinary(br);
            variable = (AItemVariable)AItem.CreateFromBinary(br);
            toItem = AItem.CreateFromBinary(br);
            type = br.ReadString();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);

            if (setter == null)
                setter = new AItem();
            setter.WriteToBinary(bw);

            if (variable == null)
                variable = new AItemVariable();
            variable.WriteToBinary(bw);

            if (toItem == null)
                toItem = new AItem();
            toItem.WriteToBinary(bw);

            if (type == null)
                type = String.Empty;
            bw.Write(type);
        }

        public override string getID
        {
            get
            {
                string rVal = null;

                string setterObj = "<item>";
                bool hasOwner = true;
                if (setter != null)
                {
                    setterObj = setter.ToString();
                    AItemObject setterAsObj = setter as AItemObject;
                    if (setterAsObj != null)
                    {
                        // Only an object item can mark itself LOCAL; any other setter type keeps
                        // the owner in the text.
                        if (setterAsObj.roomID == "LOCAL")
                            hasOwner = false;
                    }
                }

                string desiredVar = "<variable>";
                // This passes variable.ToString() to GetReadableVariable, where the other variable
                // actions here pass variable.str.
                if (variable != null)
                    desiredVar = Variable.GetReadableVariable(variable.ToString());

                string varA = "<value>";
                if (toItem != null)
                    varA = toItem.ToString();
                if (varA == String.Empty)
                    varA = "<value>";

                // Example: owner "ego" and value "5" give "ego's <name> is set to 5". With a LOCAL
                // owner the text is "<name> is set to 5".
                if (hasOwner)
                    rVal = "" + setterObj + "'s " + desiredVar + " is set to " + varA;
                else
                    rVal = "" + desiredVar + " is set to " + varA;

                return rVal;
            }
        }
    }

}
