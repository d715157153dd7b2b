/*
 * Represents a screen shake with delay, ferocity and length values, each held as a general item.
 * WriteToBinary writes them in that order between the action code and the type string. The
 * BinaryReader constructor reads them back in the same order, without the code. getID lists all
 * three in parentheses.
 */
using System;
using System.IO;

namespace Mivivex.XAGE.Global
{
    public class ActionShakeScreen : GAction
    {
        //CONSTANTS
        public const int BIC = 548;

        public AItem delay;
        public AItem ferocity;
        public AItem length;

        public ActionShakeScreen()
            : base("SHAKESCREEN")
        {
        }

        public ActionShakeScreen(BinaryReader br)
        {
            // The reads must stay in the same order as the writes; swapping any two on one side
            // only would put values into the wrong fields.
            delay = AItem.CreateFromBinary(br);
            ferocity = AItem.CreateFromBinary(br);
            length = AItem.CreateFromBinary(br);
            type = br.ReadString();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);

            if (delay == null)
                delay = new AItem();
            delay.WriteToBinary(bw);

            if (ferocity == null)
                ferocity = new AItem();
            ferocity.WriteToBinary(bw);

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
                string rVal = String.Empty; ;

                string delayString = "<delay>";
                if (delay != null)
                    delayString = delay.ToString();
                string ferocityString = "<ferocity>";
                if (ferocity != null)
                    ferocityString = ferocity.ToString();
                string lengthString = "<length>";
                if (length != null)
                    lengthString = length.ToString();

                // Example: items whose ToString gives "0", "5" and "2" yield "Shake Screen (0, 5,
                // 2)". An unset item shows its placeholder instead.
                rVal = "Shake Screen (" + delayString + ", " + ferocityString + ", " + lengthString + ")";

                return rVal;
            }
        }
    }

}
