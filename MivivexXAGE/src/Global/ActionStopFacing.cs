/*
 * Holds the object for a "stops facing" action. It is serialised as one object item followed by
 * the type string.
 */
using System;
using System.IO;

namespace Mivivex.XAGE.Global
{
    public class ActionStopFacing : GAction
    {
        //CONSTANTS
        public const int BIC = 553;

        public AItemObject facer;

        public ActionStopFacing()
            : base("STOPFACING")
        {
        }

        /// <summary>
        /// Expects the action code to have been read already. A non-object item here throws
        /// InvalidCastException.
        /// </summary>
        public ActionStopFacing(BinaryReader br)
        {
            facer = (AItemObject)AItem.CreateFromBinary(br);
            type = br.ReadString();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);

            if (facer == null)
                facer = new AItemObject();
            facer.WriteToBinary(bw);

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

                rVal = turnerID + " stops facing";

                return rVal;
            }
        }
    }

}
