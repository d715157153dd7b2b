/*
 * Represents preloading a sound by ID. The ID is stored as one string item between the action code
 * and the type string in the binary form.
 */
using System;
using System.IO;

namespace Mivivex.XAGE.Global
{
    public class ActionSoundLoad : GAction
    {
        //CONSTANTS
        public const int BIC = 549;

        public AItemBasicString soundID;

        public ActionSoundLoad()
            : base("SOUNDLOAD")
        {
        }

        public ActionSoundLoad(BinaryReader br)
        {
            soundID = (AItemBasicString)AItem.CreateFromBinary(br);
            type = br.ReadString();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);

            if (soundID == null)
                soundID = new AItemBasicString();
            soundID.WriteToBinary(bw);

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
                string soundString = "<" + sound + ">";

                // soundString ends up as the placeholder both when soundID is null and when its
                // text is empty.
                if (soundID != null)
                    soundString = soundID.str;

                if (soundString == String.Empty)
                    soundString = "<" + sound + ">";

                // Example: soundID "door" gives "Preload sound 'door'".
                rVal = "Preload " + sound + " '" + soundString + "'";

                return rVal;
            }
        }
    }

}
