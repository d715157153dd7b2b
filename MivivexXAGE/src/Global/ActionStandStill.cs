/*
 * Represents an object standing still. It is stored as one object item between the action code and
 * the type string, and described as "<objectID> stands still".
 */
using System;
using System.IO;

namespace Mivivex.XAGE.Global
{
    public class ActionStandStill : GAction
    {
        //CONSTANTS
        public const int BIC = 551;

        public AItemObject stander;

        public ActionStandStill()
            : base("STANDSTILL")
        {
        }

        /// <summary>
        /// The caller reads the action code. A non-object item here throws InvalidCastException.
        /// </summary>
        public ActionStandStill(BinaryReader br)
        {
            stander = (AItemObject)AItem.CreateFromBinary(br);
            type = br.ReadString();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);

            // A null stander is replaced with an empty object item, which stays on the instance.
            if (stander == null)
                stander = new AItemObject();
            stander.WriteToBinary(bw);

            if (type == null)
                type = String.Empty;
            bw.Write(type);
        }

        public override string getID
        {
            get
            {
                string rVal = null;

                string characterMove = "<character>";
                if (stander != null)
                    characterMove = stander.objectID;

                rVal = characterMove + " stands still";

                return rVal;
            }
        }
    }

}
