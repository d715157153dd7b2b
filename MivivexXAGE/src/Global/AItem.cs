/*
 * Defines the common base for the engine's script and data items and rebuilds them from a binary
 * stream. Each record starts with a 32-bit code. CreateFromBinary reads that code and passes the
 * same reader to the matching subclass constructor, which reads the rest of the record. The base
 * WriteToBinary writes only the null code, so an item that does not override it is read back as
 * null. The protobuf-net attributes register every subclass so members typed as AItem keep their
 * concrete type. Comparison and arithmetic throw in the base, so only subclasses that override
 * them support those operations.
 */
using System;
using ProtoBuf;
using System.IO;


namespace Mivivex.XAGE.Global  
{
    /// <summary>
    /// protobuf-net stores each ProtoInclude tag to record which subclass was written, so every tag
    /// must stay unique and unchanged or saved data will map to the wrong type or fail to load.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [ProtoInclude(1001, typeof(AItemAction))]
    [ProtoInclude(1002, typeof(AItemBasicBool))]
    [ProtoInclude(1003, typeof(AItemBasicByte))]
    [ProtoInclude(1004, typeof(AItemBasicFloat))]
    [ProtoInclude(1005, typeof(AItemBasicInt))]
    [ProtoInclude(1006, typeof(AItemBasicRGBA))]
    [ProtoInclude(1007, typeof(AItemBasicString))]
    [ProtoInclude(1008, typeof(AItemCondition))]
    [ProtoInclude(1009, typeof(AItemConversation))]
    [ProtoInclude(1010, typeof(AItemConversationOption))]
    [ProtoInclude(1011, typeof(AItemObject))]
    [ProtoInclude(1012, typeof(AItemGUI))]
    [ProtoInclude(1013, typeof(AItemGUIControl))]
    [ProtoInclude(1014, typeof(AItemRoom))]
    [ProtoInclude(1015, typeof(AItemScript))]
    [ProtoInclude(1016, typeof(AItemScriptCall))]
    [ProtoInclude(1017, typeof(AItemVariable))]
    [ProtoInclude(1018, typeof(AItemVariablePos))]
    [ProtoInclude(1019, typeof(AItemVarRef))]
    [ProtoInclude(1020, typeof(AItemWalkBox))]
    [ProtoInclude(1021, typeof(AItemXY))]
    [ProtoInclude(1022, typeof(AItemExpression))]
    [ProtoInclude(1023, typeof(AItemBracketOpen))]
    [ProtoInclude(1024, typeof(AItemBracketClose))]
    [ProtoInclude(1025, typeof(AItemOperator))]
    [ProtoInclude(1026, typeof(AItemList))]
    [ProtoInclude(1027, typeof(VariableList))]
    
    public class AItem
    {
        /// <summary>
        /// CreateFromBinary turns this code into a null result, and the base WriteToBinary writes
        /// it. A null or plain AItem slot therefore round-trips through the binary format as null.
        /// </summary>
        public const int BIC_Null = 88888;

        #region CreateFromBinary, CompareWith
        /// <summary>
        /// The base throws with both items' text, so only subclasses that override this can be
        /// compared. The condition argument is not read here.
        /// </summary>
        public virtual bool CompareWith(AItem other, string condition)
        {
            throw new NotImplementedException(this.ToString()+" vs "+other.ToString());
        }

        /// <summary>
        /// The stream must be positioned at a code. The chosen constructor keeps reading from br,
        /// so the reader ends just after that item's record. Both BIC_Null and any unlisted code
        /// give null.
        /// </summary>
        public static AItem CreateFromBinary(BinaryReader br)
        {
            int bic = br.ReadInt32();

            switch (bic)
            {
                case AItemAction.BIC: return new AItemAction(br);
                case AItemBasicBool.BIC: return new AItemBasicBool(br);
                case AItemBasicByte.BIC: return new AItemBasicByte(br);
                case AItemBasicFloat.BIC: return new AItemBasicFloat(br);
                case AItemBasicInt.BIC: return new AItemBasicInt(br);
                case AItemBasicRGBA.BIC: return new AItemBasicRGBA(br);
                case AItemBasicString.BIC: return new AItemBasicString(br);
                case AItemBracketOpen.BIC: return new AItemBracketOpen(br);
                case AItemBracketClose.BIC: return new AItemBracketClose(br);
                case AItemCondition.BIC: return new AItemCondition(br);
                case AItemConversation.BIC: return new AItemConversation(br);
                case AItemConversationOption.BIC: return new AItemConversationOption(br);
                case AItemExpression.BIC: return new AItemExpression(br);
                case AItemGUI.BIC: return new AItemGUI(br);
                case AItemGUIControl.BIC: return new AItemGUIControl(br);
                case AItemList.BIC: return new AItemList(br);
                case AItemObject.BIC: return new AItemObject(br);
                case AItemOperator.BIC: return new AItemOperator(br);
                case AItemRoom.BIC: return new AItemRoom(br);
                case AItemScript.BIC: return new AItemScript(br);
                case AItemScriptCall.BIC: return new AItemScriptCall(br);
                case AItemVariable.BIC: return new AItemVariable(br);
                case AItemVariablePos.BIC: return new AItemVariablePos(br);
                case AItemVarRef.BIC: return new AItemVarRef(br);
                case AItemWalkBox.BIC: return new AItemWalkBox(br);
                case AItemXY.BIC: return new AItemXY(br);
                case BIC_Null: return null;
                // Unknown codes return null without reading more bytes, so the reader is left just
                // after the code.
                default:
                    Console.Write("");
                    return null;
            }

        }
        public virtual void WriteToBinary(BinaryWriter bw)
        {

            bw.Write(BIC_Null);
        }
        #endregion

        #region Defintions

        /// <summary>
        /// Returns true for int, float and byte items, including subclasses of those, and false for
        /// everything else, strings and RGBA items included.
        /// </summary>
        public bool isNumericAItem()
        {
            if (this is AItemBasicInt) return true;
            if (this is AItemBasicFloat) return true;
            if (this is AItemBasicByte) return true;

            return false;

        }
        #endregion


        #region Abstract Methods
        /// <summary>
        /// Every arithmetic operation throws in the base, so a subclass must override each
        /// operation it supports.
        /// </summary>
        public virtual void Add(AItem addItem)
        {
            throw new Exception("Not implemented!");
        }

        public virtual void Subtract(AItem addItem)
        {
            throw new Exception("Not implemented!");
        }

        public virtual void MultiplyBy(AItem addItem)
        {
            throw new Exception("Not implemented!");
        }

        public virtual void DivideBy(AItem addItem)
        {
            throw new Exception("Not implemented!");
        }


        #endregion
    }
}
