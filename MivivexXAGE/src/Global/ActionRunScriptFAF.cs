/*
 * Represents an action that runs a script, held as an AItemScript, with a list of argument items
 * of any length, and converts it to and from a binary stream. WriteToBinary writes the action
 * code, the script item, each argument, a collection terminator and then the type string. The
 * BinaryReader constructor reads the same sequence back without the leading code, so its caller
 * must already have consumed that code. getID turns the script ID and the arguments into a
 * one-line description.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Mivivex.XAGE.Global
{
    public class ActionRunScriptFAF : GAction
    {
        //CONSTANTS
        public const int BIC = 542;

        public AItemScript script;
        public List<AItem> paramaters = new List<AItem>();

        public ActionRunScriptFAF()
            : base("RUNSCRIPTFAF")
        {
        }

        /// <summary>
        /// Reads the fields in the order WriteToBinary writes them. Each argument starts with its
        /// own int code, and this loop reads that code before it picks the matching constructor, so
        /// every argument's WriteToBinary has to write that code first. When the argument list is
        /// empty, the first int read is the terminator and the loop ends at once.
        /// </summary>
        public ActionRunScriptFAF(BinaryReader br)
        {
            // If this slot holds an item that is not a script, the cast throws
            // InvalidCastException.
            script = (AItemScript)AItem.CreateFromBinary(br);
            paramaters = new List<AItem>();
            bool exit = false;

            while (exit == false)
            {
                int bic_ = br.ReadInt32();
                // An unknown code is skipped with no payload read, so the stream goes out of step.
                switch (bic_)
                {
                    case AItemBasicBool.BIC: paramaters.Add(new AItemBasicBool(br)); break;
                    case AItemBasicByte.BIC: paramaters.Add(new AItemBasicByte(br)); break;
                    case AItemBasicFloat.BIC: paramaters.Add(new AItemBasicFloat(br)); break;
                    case AItemBasicInt.BIC: paramaters.Add(new AItemBasicInt(br)); break;
                    case AItemBasicRGBA.BIC: paramaters.Add(new AItemBasicRGBA(br)); break;
                    case AItemBasicString.BIC: paramaters.Add(new AItemBasicString(br)); break;
                    case AItemBracketOpen.BIC: paramaters.Add(new AItemBracketOpen(br)); break;
                    case AItemBracketClose.BIC: paramaters.Add(new AItemBracketClose(br)); break;
                    case AItemCondition.BIC: paramaters.Add(new AItemCondition(br)); break;
                    case AItemConversation.BIC: paramaters.Add(new AItemConversation(br)); break;
                    case AItemConversationOption.BIC: paramaters.Add(new AItemConversationOption(br)); break;
                    case AItemExpression.BIC: paramaters.Add(new AItemExpression(br)); break;
                    case AItemGUI.BIC: paramaters.Add(new AItemGUI(br)); break;
                    case AItemGUIControl.BIC: paramaters.Add(new AItemGUIControl(br)); break;
                    case AItemObject.BIC: paramaters.Add(new AItemObject(br)); break;
                    case AItemOperator.BIC: paramaters.Add(new AItemOperator(br)); break;
                    case AItemRoom.BIC: paramaters.Add(new AItemRoom(br)); break;
                    case AItemScript.BIC: paramaters.Add(new AItemScript(br)); break;
                    case AItemScriptCall.BIC: paramaters.Add(new AItemScriptCall(br)); break;
                    case AItemVariable.BIC: paramaters.Add(new AItemVariable(br)); break;
                    case AItemVariablePos.BIC: paramaters.Add(new AItemVariablePos(br)); break;
                    case AItemVarRef.BIC: paramaters.Add(new AItemVarRef(br)); break;
                    case AItemWalkBox.BIC: paramaters.Add(new AItemWalkBox(br)); break;
                    case AItemXY.BIC: paramaters.Add(new AItemXY(br)); break;

                    // The terminator ends the loop, and the type string follows it in the stream.
                    case BIC_ExitCollection: exit = true; break;
                    case AItemList.BIC: paramaters.Add(new AItemList(br)); break;
                }
            }

            type = br.ReadString();
        }

        /// <summary>
        /// Null fields are replaced with empty items before writing, so after this call script and
        /// type are never null.
        /// </summary>
        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);

            if (script == null)
                script = new AItemScript();
            script.WriteToBinary(bw);

            foreach (AItem i in paramaters)
            {
                i.WriteToBinary(bw);
            }
            // The terminator is written even when paramaters is empty, because the reader loops
            // until it sees this code.
            bw.Write(BIC_ExitCollection);

            if (type == null)
                type = String.Empty;
            bw.Write(type);
        }

        public override string getID
        {
            get
            {
                string rVal = null;

                // The "<script>" placeholder is used when no script is set. The argument text from
                // GlobalStringHelper is appended straight after the script ID.
                string scriptTitle = "<script>";

                if (script != null)
                {
                    scriptTitle = script.scriptID;
                }

                rVal = "Run independant script " + scriptTitle;
                rVal = rVal + GlobalStringHelper.GetParamatersString(paramaters);

                return rVal;
            }
        }
    }
}
