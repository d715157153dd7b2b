/*
 * Represents setting a timer to a length, with both values held as general items so that each can
 * be any item kind. The binary form is the action code, the timer item, the length item and the
 * type string, and the reader takes them back in the same order. getID passes the length text
 * through GlobalStringHelper.GetSecondsString to phrase it.
 */
using System;
using System.IO;

namespace Mivivex.XAGE.Global
{
    public class ActionSetTimer : GAction
    {
        //CONSTANTS
        public const int BIC = 546;

        public AItem timer;
        public AItem length;

        public ActionSetTimer()
            : base("SETTIMER")
        {
        }

        /// <summary>
        /// Reads without casts, so either slot accepts any item type. The caller is expected to
        /// have consumed the action code already.
        /// </summary>
        public ActionSetTimer(BinaryReader br)
        {
            timer = AItem.CreateFromBinary(br);
            length = AItem.CreateFromBinary(br);
            type = br.ReadString();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);

            // An unset item is written as a bare AItem instance.
            if (timer == null)
                timer = new AItem();
            timer.WriteToBinary(bw);

            if (length == null)
                length = new AItem();
            length.WriteToBinary(bw);

            if (type == null)
                type = String.Empty;
            bw.Write(type);
        }

        public override string getID
        {
            get
            {
                string rVal = null;

                string timerString = "<TimerID>";

                if (timer != null)
                    timerString = timer.ToString();

                string lengthString = "<seconds>";
                if (length != null)
                    lengthString = length.ToString();

                rVal = "Set timer " + timerString + " to " + GlobalStringHelper.GetSecondsString(lengthString);

                return rVal;
            }
        }
    }

}
