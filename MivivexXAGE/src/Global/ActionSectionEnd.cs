/*
 * Marks the end of a section in a script. It has no fields, so its binary form is the action code
 * followed by the type string, and its description is fixed.
 */
using System;
using System.IO;

namespace Mivivex.XAGE.Global
{
    public class ActionSectionEnd : GAction
    {
        //CONSTANTS
        public const int BIC = 545;

        public ActionSectionEnd()
            : base("SECTIONEND")
        {
        }

        /// <summary>
        /// Only the type string is read here; the caller must already have consumed the action
        /// code.
        /// </summary>
        public ActionSectionEnd(BinaryReader br)
        {
            type = br.ReadString();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);

            if (type == null)
                type = String.Empty;
            bw.Write(type);
        }

        public override string getID
        {
            get
            {
                string rVal = "Section Ends";

                return rVal;
            }
        }
    }

}
