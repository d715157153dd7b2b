/*
 * Reads, writes and displays a stored call to a script with its parameter items. The binary layout
 * is this type's code, then the script item through AItem.CreateFromBinary, then each parameter as
 * its own code plus payload, then the terminator. The reading constructor and WriteToBinary must
 * stay mirror images, since nothing in the stream gives a record's length. ToString renders the
 * call for display, and CompareWith invokes the script through GetScriptCallResult.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;

namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// A call of a script with an ordered argument list, stored as type code, script, arguments,
    /// then the terminator 99999.
    /// </summary>
    public class AItemScriptCall : AItem
    {
        /// <summary>
        /// This code must differ from every other item code. Both CreateFromBinary and the
        /// parameter loop below match on it.
        /// </summary>
        public const int BIC = 21;
        /// <summary>
        /// This can be null after reading, when the stored item was the null marker. WriteToBinary
        /// then replaces it in place with an empty AItemScript.
        /// </summary>
        public AItemScript script;

        /// <summary>
        /// Runs the script for its side effect and always reports the comparison as false.
        /// </summary>
        public override bool CompareWith(AItem other, string condition)
        {
            this.GetScriptCallResult();

            return false;
        }

        /// <summary>
        /// Hands the script to Game1.GC.GETScriptFAST and always returns null, so callers get no
        /// value back from the call.
        /// </summary>
        private AItem GetScriptCallResult()
        {
            Mivivex.XAGE.dll.Game1.GC.GETScriptFAST(this.script);

            return null;
        }

        /// <summary>
        /// The list order is both the serialization order and the order shown by ToString.
        /// </summary>
        public List<AItem> paramaters = new List<AItem>();

        public AItemScriptCall()
        {
        }

        /// <summary>
        /// Stores the given list reference as is. Passing null leaves paramaters null, which
        /// ToString tolerates but which makes the foreach in WriteToBinary throw.
        /// </summary>
        public AItemScriptCall(AItemScript script, List<AItem> paramaters)
        {
            this.script = script;
            this.paramaters = paramaters;
        }

      

        /// <summary>
        /// Builds the readable script name followed by the parameters in brackets. With a null
        /// script the text starts directly at the bracket, for example "(1, 2)". With null
        /// paramaters no brackets are added at all.
        /// </summary>
        public override string ToString()
        {
            string s = string.Empty;
            
            if (this.script != null)
            {
                // Only the scriptID of the script item is used for the displayed name.
                s = Mivivex.XAGE.Global.Script.GetReadableScript(script.scriptID);
            }
            if (this.paramaters != null)
            {
                s = s + "(" ;
                // Each parameter's own ToString is used, so a nested script call renders
                // recursively. A null entry would throw here.
                foreach (AItem abi in this.paramaters)
                {
                    s = s+ abi.ToString()+", ";
                }

                // Removes the trailing ", " left by the loop, giving for example "name(1, 2)";
                // with no parameters the result is "name()".
                s = s.Trim().Trim(new char[]{','});

                s = s + ")";

            }
            return s;
        }

        /// <summary>
        /// The type code has already been consumed by the caller; this reads the script item, then
        /// parameters until the 99999 terminator.
        /// </summary>
        public AItemScriptCall(BinaryReader br)
        {
            // The cast throws if the stored item is not a script and yields null for the null
            // marker.
            this.script = (AItemScript)AItem.CreateFromBinary(br);

            // Starts a new list, so a read call never shares the list set up by the field
            // initializer.
            paramaters = new List<AItem>();

            // Reading past the end without finding 99999 throws from ReadInt32.
            bool EOL = false;
            while (!EOL)
            {
                // Each parameter begins with its own type code. The matching constructor then
                // reads only the payload that follows.
                int bic = br.ReadInt32();
                switch (bic)
                {
                    case Mivivex.XAGE.Global.AItemBasicBool.BIC:
                        paramaters.Add(new Mivivex.XAGE.Global.AItemBasicBool(br));
                        break;
                    case Mivivex.XAGE.Global.AItemBasicByte.BIC:
                        paramaters.Add(new Mivivex.XAGE.Global.AItemBasicByte(br));
                        break;
                    case Mivivex.XAGE.Global.AItemBasicFloat.BIC:
                        paramaters.Add(new Mivivex.XAGE.Global.AItemBasicFloat(br));
                        break;
                    case Mivivex.XAGE.Global.AItemBasicInt.BIC:
                        paramaters.Add(new Mivivex.XAGE.Global.AItemBasicInt(br));
                        break;
                    case Mivivex.XAGE.Global.AItemBasicRGBA.BIC:
                        paramaters.Add(new Mivivex.XAGE.Global.AItemBasicRGBA(br));
                        break;
                    case Mivivex.XAGE.Global.AItemBasicString.BIC:
                        paramaters.Add(new Mivivex.XAGE.Global.AItemBasicString(br));
                        break;
                    case Mivivex.XAGE.Global.AItemBracketOpen.BIC:
                        paramaters.Add(new Mivivex.XAGE.Global.AItemBracketOpen(br));
                        break;
                        
                    case Mivivex.XAGE.Global.AItemBracketClose.BIC:
                        paramaters.Add(new Mivivex.XAGE.Global.AItemBracketClose(br));
                        break;
                    case Mivivex.XAGE.Global.AItemCondition.BIC:
                        paramaters.Add(new Mivivex.XAGE.Global.AItemCondition(br));
                        break;
                    case Mivivex.XAGE.Global.AItemConversation.BIC:
                        paramaters.Add(new Mivivex.XAGE.Global.AItemConversation(br));
                        break;
                    case Mivivex.XAGE.Global.AItemConversationOption.BIC:
                        paramaters.Add(new Mivivex.XAGE.Global.AItemConversationOption(br));
                        break;
                    case Mivivex.XAGE.Global.AItemExpression.BIC:
                        paramaters.Add(new Mivivex.XAGE.Global.AItemExpression(br));
                        break;
                    case Mivivex.XAGE.Global.AItemGUI.BIC:
                        paramaters.Add(new Mivivex.XAGE.Global.AItemGUI(br));
                        break;
                    case Mivivex.XAGE.Global.AItemGUIControl.BIC:
                        paramaters.Add(new Mivivex.XAGE.Global.AItemGUIControl(br));
                        break;
                    
                    
                    case Mivivex.XAGE.Global.AItemObject.BIC:
                        paramaters.Add(new Mivivex.XAGE.Global.AItemObject(br));
                        break;
                    case Mivivex.XAGE.Global.AItemOperator.BIC:
                        paramaters.Add(new Mivivex.XAGE.Global.AItemOperator(br));
                        break;
                    case Mivivex.XAGE.Global.AItemRoom.BIC:
                        paramaters.Add(new Mivivex.XAGE.Global.AItemRoom(br));
                        break;
                    case Mivivex.XAGE.Global.AItemScript.BIC:
                        paramaters.Add(new Mivivex.XAGE.Global.AItemScript(br));
                        break;
                    // A nested call reads its own script, parameters and terminator. The outer
                    // loop therefore carries on with the next code after it.
                    case Mivivex.XAGE.Global.AItemScriptCall.BIC:
                        paramaters.Add(new Mivivex.XAGE.Global.AItemScriptCall(br));
                        break;
                    case Mivivex.XAGE.Global.AItemVariable.BIC:
                        paramaters.Add(new Mivivex.XAGE.Global.AItemVariable(br));
                        break;
                    case Mivivex.XAGE.Global.AItemVariablePos.BIC:
                        paramaters.Add(new Mivivex.XAGE.Global.AItemVariablePos(br));
                        break;
                    case Mivivex.XAGE.Global.AItemVarRef.BIC:
                        paramaters.Add(new Mivivex.XAGE.Global.AItemVarRef(br));
                        break;
                    case Mivivex.XAGE.Global.AItemWalkBox.BIC:
                        paramaters.Add(new Mivivex.XAGE.Global.AItemWalkBox(br));
                        break;
                    case Mivivex.XAGE.Global.AItemXY.BIC:
                        paramaters.Add(new Mivivex.XAGE.Global.AItemXY(br));
                        break;
                    case AItemList.BIC:
                        paramaters.Add(new Mivivex.XAGE.Global.AItemList(br));
                        break;
                    
                    case GAction.BIC_ExitCollection:
                        EOL = true;
                        break;
                    // Unknown codes are skipped as four bytes only, with no payload read.
                    default:        
                        break;
                
                }
            }           
        }

        public override  void WriteToBinary(BinaryWriter bw)
        {
            // For example, a call with one int parameter writes this code, the script item, the
            // int's code and payload, and then the terminator.
            bw.Write(BIC);

            // A null script is replaced so the reader, which always expects a script item first,
            // stays aligned.
            if (this.script == null)
                this.script = new AItemScript();
            
            this.script.WriteToBinary(bw);

            // A parameter of the base AItem type writes only BIC_Null. The reader loop has no case
            // for that code, so it skips four bytes, which is all the marker occupies, and the
            // stream stays aligned.
            foreach (AItem abi in this.paramaters)
            {
                abi.WriteToBinary(bw);
            }

            // Terminator must match the value the reader loop stops on.
            bw.Write(GAction.BIC_ExitCollection);
        }


    }
}
