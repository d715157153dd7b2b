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

        public ActionRunScriptFAF(BinaryReader br)
        {
            // The script item is read first, so WriteToBinary must write it before the parameter
            // list and the type string last.
            script = (AItemScript)AItem.CreateFromBinary(br);
            paramaters = new List<AItem>();
            bool exit = false;

            // Parameters are read as a tagged list: each entry starts with an Int32 type code and
            // the list ends at the 99999 marker, which must match the BIC_ExitCollection value
            // written by WriteToBinary.
            while (exit == false)
            {
                int bic_ = br.ReadInt32();
                // An unknown code is skipped with no payload read, so the stream goes out of step.
                switch (bic_)
                {
                    case 2: paramaters.Add(new AItemBasicBool(br)); break;
                    case 3: paramaters.Add(new AItemBasicByte(br)); break;
                    case 4: paramaters.Add(new AItemBasicFloat(br)); break;
                    case 5: paramaters.Add(new AItemBasicInt(br)); break;
                    case 6: paramaters.Add(new AItemBasicRGBA(br)); break;
                    case 7: paramaters.Add(new AItemBasicString(br)); break;
                    case 9: paramaters.Add(new AItemBracketOpen(br)); break;
                    case 8: paramaters.Add(new AItemBracketClose(br)); break;
                    case 10: paramaters.Add(new AItemCondition(br)); break;
                    case 11: paramaters.Add(new AItemConversation(br)); break;
                    case 12: paramaters.Add(new AItemConversationOption(br)); break;
                    case 13: paramaters.Add(new AItemExpression(br)); break;
                    case 14: paramaters.Add(new AItemGUI(br)); break;
                    case 15: paramaters.Add(new AItemGUIControl(br)); break;
                    case 17: paramaters.Add(new AItemObject(br)); break;
                    case 18: paramaters.Add(new AItemOperator(br)); break;
                    case 19: paramaters.Add(new AItemRoom(br)); break;
                    case 20: paramaters.Add(new AItemScript(br)); break;
                    case 21: paramaters.Add(new AItemScriptCall(br)); break;
                    case 22: paramaters.Add(new AItemVariable(br)); break;
                    case 23: paramaters.Add(new AItemVariablePos(br)); break;
                    case 24: paramaters.Add(new AItemVarRef(br)); break;
                    case 25: paramaters.Add(new AItemWalkBox(br)); break;
                    case 26: paramaters.Add(new AItemXY(br)); break;

                    case 99999: exit = true; break;
                    case 16: paramaters.Add(new AItemList(br)); break;
                }
            }

            type = br.ReadString();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            // The BIC tag is written here but not read back by the BinaryReader constructor, so
            // the caller must consume it before choosing this type.
            bw.Write(BIC);

            // A null script is replaced with an empty one so the reader always finds an item at
            // this position.
            if (script == null)
                script = new AItemScript();
            script.WriteToBinary(bw);

            foreach (AItem i in paramaters)
            {
                i.WriteToBinary(bw);
            }
            // Without this terminator the reader's loop would run on into the type string.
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

                string scriptTitle = "<script>";

                if (script != null)
                {
                    scriptTitle = script.scriptID;
                }

                rVal = "Run independant script " + scriptTitle;
                // Parameters are appended after the script name, for example "Run independant
                // script intro" followed by the parameter text.
                rVal = rVal + GlobalStringHelper.GetParamatersString(paramaters);

                return rVal;
            }
        }
    }
}
