/*
 * Represents one object staying turned towards another, with both held as object items. They are
 * written facer first and read back in that order after the action code. getID shows "<character>"
 * for either object that is unset.
 */
using System;
using System.IO;

namespace Mivivex.XAGE.Global
{
    public class ActionStayFacing : GAction
    {
        //CONSTANTS
        public const int BIC = 552;

        public AItemObject facer;
        public AItemObject theFaced;

        public ActionStayFacing()
            : base("STAYFACING")
        {
        }

        /// <summary>
        /// Reads facer and then theFaced, mirroring WriteToBinary; reordering only one side would
        /// swap the two objects on load.
        /// </summary>
        public ActionStayFacing(BinaryReader br)
        {
            facer = (AItemObject)AItem.CreateFromBinary(br);
            theFaced = (AItemObject)AItem.CreateFromBinary(br);
            type = br.ReadString();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);

            if (facer == null)
                facer = new AItemObject();
            facer.WriteToBinary(bw);

            if (theFaced == null)
                theFaced = new AItemObject();
            theFaced.WriteToBinary(bw);

            if (type == null)
                type = String.Empty;
            bw.Write(type);
        }

        public override string getID
        {
            get
            {
                string rVal = null;

                string turnerID = "<character>";
                if (facer != null)
                    turnerID = facer.objectID;

                string facedID = "<character>";
                if (theFaced != null)
                    facedID = theFaced.objectID;

                // Example: facer "ego" and theFaced "guard" give "ego stays facing guard".
                rVal = turnerID + " stays facing " + facedID;

                return rVal;
            }
        }
    }

}
