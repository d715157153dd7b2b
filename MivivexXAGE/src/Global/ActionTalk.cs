/*
 * Represents a line of dialogue spoken by an object, with an optional pause and custom animation
 * ID. The four items are serialised in talker, dialogue, pause, animation order, followed by the
 * type string. getID gives a readable summary, and GetAsAgsCode renders the same line as a Say
 * call in script text. There are three constructors: an empty one, one that fills every field with
 * blank items, and one that reads from a binary stream after its caller has consumed the action
 * code.
 */
using System;
using System.IO;

namespace Mivivex.XAGE.Global
{
    public class ActionTalk : GAction
    {
        //CONSTANTS
        public const int BIC = 554;

        public AItemObject talker;
        public AItem dialogue;
        public AItemBasicFloat pause;
        public AItemBasicString customAnimID;

        public ActionTalk()
            : base("TALK")
        {
        }

        /// <summary>
        /// The init value is never read; every call gets blank items in all four fields.
        /// </summary>
        public ActionTalk(bool init)
            : base("TALK")
        {
            talker = new AItemObject("", "");
            dialogue = new AItemBasicString("");
            pause = new AItemBasicFloat(0.0f);
            customAnimID = new AItemBasicString("");
        }

        public ActionTalk(BinaryReader br)
        {
            talker = (AItemObject)AItem.CreateFromBinary(br);
            // dialogue is read as a plain AItem, so it may be any item kind, not only a string.
            dialogue = AItem.CreateFromBinary(br);
            pause = (AItemBasicFloat)AItem.CreateFromBinary(br);
            customAnimID = (AItemBasicString)AItem.CreateFromBinary(br);
            type = br.ReadString();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);

            if (talker == null)
                talker = new AItemObject();
            talker.WriteToBinary(bw);

            if (dialogue == null)
                dialogue = new AItem();
            dialogue.WriteToBinary(bw);

            if (pause == null)
                pause = new AItemBasicFloat();
            pause.WriteToBinary(bw);

            if (customAnimID == null)
                customAnimID = new AItemBasicString();
            customAnimID.WriteToBinary(bw);

            if (type == null)
                type = String.Empty;
            bw.Write(type);
        }

        public override string getID
        {
            get
            {
                string rVal = null;

                string talkerString = String.Empty;

                if (talker != null)
                    talkerString = talker.objectID;

                string dialogueString = String.Empty;

                if (dialogue != null)
                    dialogueString = dialogue.ToString();

                if (dialogueString == String.Empty)
                    dialogueString = "<nothing>";

                // Only literal string dialogue is put in quotes; other items appear as their
                // ToString text. Example: talker "ego" with the string "Hi" gives "ego says 'Hi'".
                // A null talker leaves the name empty.
                if (dialogue is AItemBasicString)
                    rVal = talkerString + " says '" + dialogueString + "'";
                else
                    rVal = talkerString + " says " + dialogueString;

                if (customAnimID != null)
                {
                    string customAnimIDStr = customAnimID.str;

                    if (customAnimIDStr != String.Empty)
                        rVal = rVal + " (" + customAnimIDStr + ")";
                }

                // A pause of zero or less adds nothing to the text.
                if (pause != null)
                    if (pause.fVal > 0.0f)
                        rVal = rVal + GlobalStringHelper.GetPauseString(pause.fVal.ToString(), true);

                return rVal;
            }
        }

        /// <summary>
        /// Needs talker and dialogue to be set, since it calls their methods without checks. String
        /// dialogue uses its raw str, and other items use ToString. Double quotes are escaped with
        /// a backslash, so He said "go" becomes He said \"go\" inside the quoted argument.
        /// </summary>
        public string GetAsAgsCode()
        {
            string dialogueString = dialogue.ToString();
            if (dialogue is AItemBasicString)
            {
                AItemBasicString dialogueStr = (AItemBasicString)dialogue;
                dialogueString = (dialogueStr).str;
            }

            return talker.ToString() + ".Say(\"" + dialogueString.Replace("\"", "\\\"") + "\");";
        }
    }

}
