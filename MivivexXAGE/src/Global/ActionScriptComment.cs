/*
 * Holds a free-text comment line inside a script and stores it in a binary stream as a string item
 * followed by the type string.
 */
using System;
using System.IO;

namespace Mivivex.XAGE.Global
{
    public class ActionScriptComment : GAction
    {
        //CONSTANTS
        public const int BIC = 544;

        public AItemBasicString comment;

        public ActionScriptComment()
            : base("SCRIPTCOMMENT")
        {
        }

        /// <summary>
        /// Wraps the text in a string item so that it serialises like any other field.
        /// </summary>
        public ActionScriptComment(string comment)
            : base("SCRIPTCOMMENT")
        {
            this.comment = new AItemBasicString(comment);
        }

        public ActionScriptComment(BinaryReader br)
        {
            // The caller must already have read the action code that WriteToBinary writes first.
            comment = (AItemBasicString)AItem.CreateFromBinary(br);
            type = br.ReadString();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);

            if (comment == null)
                comment = new AItemBasicString();
            comment.WriteToBinary(bw);

            if (type == null)
                type = String.Empty;
            bw.Write(type);
        }

        public override string getID
        {
            get
            {
                string rVal = null;

                string commentString = String.Empty;

                if (comment != null)
                    commentString = comment.str;

                // A null comment renders as "// " with nothing after it.
                rVal = "// " + commentString;

                return rVal;
            }
        }
    }

}
