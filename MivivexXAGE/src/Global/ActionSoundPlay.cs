/*
 * Represents playing a sound with volume, pitch, pan and loop settings, serialised as five items
 * in that order between the action code and the type string. The parameterless constructor
 * supplies default settings but no sound ID, and WriteToBinary later fills the ID with an empty
 * string item. The BinaryReader constructor takes whatever the stream holds. getID builds a
 * description that lists the settings in parentheses.
 */
using System;
using System.IO;

namespace Mivivex.XAGE.Global
{
    public class ActionSoundPlay : GAction
    {
        //CONSTANTS
        public const int BIC = 550;

        public AItemBasicString soundID;
        public AItemBasicFloat volume;
        public AItemBasicFloat pitch;
        public AItemBasicFloat pan;
        public AItemBasicBool loop;

        /// <summary>
        /// The defaults are volume 1, pitch 0, pan 0 and no looping.
        /// </summary>
        public ActionSoundPlay()
            : base("SOUNDPLAY")
        {
            volume = new AItemBasicFloat(1.0f);
            pitch = new AItemBasicFloat(0.0f);
            pan = new AItemBasicFloat(0.0f);
            loop = new AItemBasicBool(false);
        }

        /// <summary>
        /// Each slot is cast to its exact type, so a mismatched item throws InvalidCastException.
        /// </summary>
        public ActionSoundPlay(BinaryReader br)
        {
            soundID = (AItemBasicString)AItem.CreateFromBinary(br);
            volume = (AItemBasicFloat)AItem.CreateFromBinary(br);
            pitch = (AItemBasicFloat)AItem.CreateFromBinary(br);
            pan = (AItemBasicFloat)AItem.CreateFromBinary(br);
            loop = (AItemBasicBool)AItem.CreateFromBinary(br);
            type = br.ReadString();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);

            if (soundID == null)
                soundID = new AItemBasicString();
            soundID.WriteToBinary(bw);

            if (volume == null)
                volume = new AItemBasicFloat();
            volume.WriteToBinary(bw);

            if (pitch == null)
                pitch = new AItemBasicFloat();
            pitch.WriteToBinary(bw);

            if (pan == null)
                pan = new AItemBasicFloat();
            pan.WriteToBinary(bw);

            if (loop == null)
                loop = new AItemBasicBool();
            loop.WriteToBinary(bw);

            if (type == null)
                type = String.Empty;
            bw.Write(type);
        }

        public override string getID
        {
            get
            {
                string rVal = null;

                string sound = "sound";
                // An unset soundID shows as the "<sound>" placeholder, as an empty one does.
                string soundString = String.Empty;
                if (soundID != null)
                    soundString = soundID.str;

                if (soundString == String.Empty)
                    soundString = "<" + sound + ">";

                rVal = "Play " + sound + " '" + soundString + "'";

                // These lines use volume, pitch, pan and loop without null checks, so all four
                // must be set before getID is read. The parameterless constructor sets them.
                string vol = volume.fVal.ToString();
                string spi = pitch.fVal.ToString();
                string span = pan.fVal.ToString();

                //If any are not empty, or looped is true
                if (vol != String.Empty || spi != String.Empty || span != String.Empty || loop.bVal == true)
                {
                    string vo = String.Empty;

                    if (vol != String.Empty)
                        vo = vo + "volume " + vol;

                    if (spi != String.Empty)
                        vo = vo + ", pitch " + spi;

                    if (span != String.Empty)
                        vo = vo + ", pan " + span;

                    if (loop.bVal == true)
                        vo = vo + ", looped";

                    // Trim removes the outer spaces and then any comma at either end, so a list
                    // that starts with a later part such as ", pitch 0" loses its leading comma.
                    // Example: volume 1, pitch 0, pan 0 and loop true give " (volume 1, pitch 0,
                    // pan 0, looped)".
                    vo = vo.Trim().Trim(',');

                    rVal = rVal + " (" + vo + ")";
                }


                return rVal;
            }
        }
    }
}
