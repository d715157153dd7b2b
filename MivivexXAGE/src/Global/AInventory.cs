/*
 * Defines the typed items that make up script data: numeric, colour and string-based values,
 * references to rooms, objects, GUIs, controls, walk boxes, scripts and conversations, plus
 * operators, brackets, conditions, expressions and lists. Every type except AItemSkip writes
 * itself as an int BIC code followed by its fields, if any. Its BinaryReader constructor reads
 * only those fields and expects the caller to have consumed the code already. AItemExpression and
 * AItemList hold token sequences, read through a switch on that code until
 * GAction.BIC_ExitCollection. AItemCondition, AItemVarRef and AItemVariablePos nest single items
 * through AItem.CreateFromBinary. The numeric types convert operands through CastToFloat and
 * CastToInt inside CompareWith, Add and Subtract, and several types share a static QuickPool
 * chosen by their usePool flag.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Microsoft.Xna.Framework.Content;

namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// Wraps a single float script value; its binary form is the BIC code followed by the four
    /// bytes BinaryWriter.Write(float) emits.
    /// </summary>
    public class AItemBasicFloat : AItem
    {
        /// <summary>
        /// Type code written ahead of the payload. The collection readers in AItemExpression and
        /// AItemList switch on it, so it must stay unique among the item types and must not change
        /// once data has been saved.
        /// </summary>
        public const int BIC = 4;
        public float fVal;

        /// <summary>
        /// When false, GetNextFromPool builds a fresh object on each call; when true it takes one
        /// from the static pool below, which every caller of this type shares.
        /// </summary>
        public static bool usePool = false;
        static QuickPool<AItemBasicFloat> pool = new QuickPool<AItemBasicFloat>(200);

        public AItemBasicFloat()
            : base()
        { }

        public AItemBasicFloat(float floatValue)
            : base()
        {
            fVal = floatValue;
        }

        /// <summary>
        /// Formats with the current culture, so the decimal separator follows the thread culture,
        /// as Convert.ToSingle does when CastToFloat parses strings.
        /// </summary>
        public override string ToString()
        {
            return fVal.ToString();
        }

        /// <summary>
        /// Leaves an AItemExpression untouched so it can be evaluated later. Anything else goes
        /// through CastToFloat, which can return null for types it cannot convert.
        /// </summary>
        public static AItem TryCast(AItem item)
        {
            if (item as AItemExpression != null)
            {
                return item;
            }

            return CastToFloat(item);
        }

        /// <summary>
        /// An existing float is returned as the same instance, not a copy, so changing its fVal
        /// changes the caller's item. Byte and int values widen to float, and a numeric string is
        /// parsed, e.g. "2.5" gives 2.5. AItemVariable and AItemConversation derive from
        /// AItemBasicString, so they also take the string branch and their stored text is what gets
        /// parsed.
        /// </summary>
        public static AItemBasicFloat CastToFloat(AItem item)
        {
            AItemBasicFloat iNew = item as AItemBasicFloat;
            if (iNew != null)
            {
                return iNew;
            }

            AItemBasicByte bNew = item as AItemBasicByte;
            if (bNew != null)
            {
                return GetNextFromPool(bNew.bVal);
            }

            AItemBasicInt iiNew = item as AItemBasicInt;
            if (iiNew != null)
            {
                return GetNextFromPool(iiNew.iVal);
            }

            AItemBasicString s2 = item as AItemBasicString;
            if (s2 != null)
            {
                // A non-numeric string yields a 0 item instead of null, so comparing against "abc"
                // behaves like comparing against 0, and nothing signals the difference.
                if (GlobalStringHelper.IsNumeric(s2.str) == true)
                {
                    return GetNextFromPool(Convert.ToSingle(s2.str));
                }
                else
                {
                    return GetNextFromPool(0);
                }                
            }

            // Any other type, and a null input, returns null, which CompareWith turns into false.
            return null;
        }

        /// <summary>
        /// Converts the other operand with CastToFloat and applies the operator named by condition.
        /// An unconvertible operand, or an operator string outside the six listed, returns false.
        /// Example: fVal 3 compared "&gt;=" with an AItemBasicInt of 3 widens the int to 3.0 and
        /// returns true.
        /// </summary>
        public override bool CompareWith(AItem other, string condition)
        {
            AItemBasicFloat iNew = CastToFloat(other);

            if (iNew != null)
            {
                switch (condition)
                {
                    case "==":
                        if (this.fVal == iNew.fVal)
                            return true;
                        else
                            return false;
                    case "!=":
                        if (this.fVal != iNew.fVal)
                            return true;
                        else
                            return false;
                    case "<":
                        if (this.fVal < iNew.fVal)
                            return true;
                        else
                            return false;
                    case "<=":
                        if (this.fVal <= iNew.fVal)
                            return true;
                        else
                            return false;
                    case ">":
                        if (this.fVal > iNew.fVal)
                            return true;
                        else
                            return false;
                    case ">=":
                        if (this.fVal >= iNew.fVal)
                            return true;
                        else
                            return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Both branches set fVal afterwards, so the caller gets the requested value whether the
        /// instance is new or pooled.
        /// </summary>
        public static AItemBasicFloat GetNextFromPool(float initFloat)
        {
            AItemBasicFloat iNew = null;

            if (usePool == true)
            {
                iNew = pool.GetNewValidObject();
            }
            else
            {
                iNew = new AItemBasicFloat();
            }

            iNew.fVal = initFloat;

            return iNew;
        }

        /// <summary>
        /// The caller has already read the BIC, so only the four-byte float remains; keep this in
        /// step with WriteToBinary.
        /// </summary>
        public AItemBasicFloat(BinaryReader br)
        {
            this.fVal = br.ReadSingle();
        }

        /// <summary>
        /// The BIC goes first so the reader can choose this type's constructor; the payload order
        /// must match the BinaryReader constructor.
        /// </summary>
        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);
            bw.Write(this.fVal);
        }
    }

    /// <summary>
    /// Integer script value; of the numeric types here, only this one overrides Add and Subtract.
    /// </summary>
    public class AItemBasicInt : AItem
    {
        public const int BIC = 5;
        public int iVal;
        public static bool usePool = false;
        static QuickPool<AItemBasicInt> pool = new QuickPool<AItemBasicInt>(200);

        public AItemBasicInt()
            : base()
        { }

        public AItemBasicInt(int intVal)
            : base()
        {
            iVal = intVal;
        }

        public override string ToString()
        {
            return iVal.ToString();
        }

        public static AItemBasicInt CastToInt(AItem item, ref bool error)
        {
            error = false;
            AItemBasicInt iNew = item as AItemBasicInt;
            if (iNew != null)
            {
                return iNew;
            }

            AItemBasicByte bNew = item as AItemBasicByte;
            if (bNew != null)
            {
                return GetNextFromPool(bNew.bVal);
            }

            AItemBasicFloat fNew = item as AItemBasicFloat;
            if (fNew != null)
            {
                return GetNextFromPool((int)fNew.fVal);
            }

            AItemBasicString s2 = item as AItemBasicString;
            if (s2 != null)
            {
                if (GlobalStringHelper.IsNumeric(s2.str) == true)
                {
                    return GetNextFromPool((int)Convert.ToDouble(s2.str));
                }
                else
                {
                    error = true;
                    return GetNextFromPool(0);
                }                
            }

            // Unsupported types, and null, return null with error still false. Callers can tell
            // "not convertible" from "bad string" by checking for null.
            return null;
        }

        /// <summary>
        /// Overload that discards the error flag, so a non-numeric string silently becomes 0.
        /// </summary>
        public static AItemBasicInt CastToInt(AItem item)
        {
            bool error = false;
            return CastToInt(item, ref error);
        }

        /// <summary>
        /// Handles operators as the float version does, but in integer arithmetic, so a float
        /// operand is truncated before comparing: 5 == 5.7 is true because 5.7 becomes 5.
        /// </summary>
        public override bool CompareWith(AItem other, string condition)
        {
            AItemBasicInt iNew = CastToInt(other);

            if (iNew != null)
            {
                switch (condition)
                {
                    case "==":
                        if (this.iVal == iNew.iVal)
                            return true;
                        else
                            return false;
                    case "!=":
                        if (this.iVal != iNew.iVal)
                            return true;
                        else
                            return false;
                    case "<":
                        if (this.iVal < iNew.iVal)
                            return true;
                        else
                            return false;
                    case "<=":
                        if (this.iVal <= iNew.iVal)
                            return true;
                        else
                            return false;
                    case ">":
                        if (this.iVal > iNew.iVal)
                            return true;
                        else
                            return false;
                    case ">=":
                        if (this.iVal >= iNew.iVal)
                            return true;
                        else
                            return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds in place after converting the operand; an unconvertible operand leaves iVal
        /// unchanged. Adding a float 2.9 to iVal 10 gives 12, and int addition wraps on overflow in
        /// the default unchecked context.
        /// </summary>
        public override void Add(AItem addItem)
        {
            AItemBasicInt aItemInt = CastToInt(addItem);
            if (aItemInt != null)
            {
                this.iVal += aItemInt.iVal;
            }
        }

        /// <summary>
        /// Mirror of Add, also in place: subtracting the string "3" from 10 parses it and leaves 7.
        /// </summary>
        public override void Subtract(AItem addItem)
        {
            AItemBasicInt aItemInt = CastToInt(addItem);
            if (aItemInt != null)
            {
                this.iVal -= aItemInt.iVal;
            }
        }

        /// <summary>
        /// Handles the pool and the value as AItemBasicFloat.GetNextFromPool does.
        /// </summary>
        public static AItemBasicInt GetNextFromPool(int initInt)
        {
            AItemBasicInt iNew = null;

            if (usePool == true)
            {
                iNew = pool.GetNewValidObject();
            }
            else
            {
                iNew = new AItemBasicInt();
            }

            iNew.iVal = initInt;

            return iNew;
        }

        /// <summary>
        /// Reads a four-byte int; the caller has already consumed the leading BIC.
        /// </summary>
        public AItemBasicInt(BinaryReader br)
        {
            this.iVal = br.ReadInt32();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);
            bw.Write(this.iVal);
        }
    }

    /// <summary>
    /// Colour value stored as four separate bytes.
    /// </summary>
    public class AItemBasicRGBA : AItem
    {
        public const int BIC = 6;
        public byte red;
        public byte green;
        public byte blue;
        public byte alpha;

        public AItemBasicRGBA()
            : base()
        { }

        public AItemBasicRGBA(byte red, byte green, byte blue, byte alpha)
            : base()
        {
            this.red = red;
            this.green = green;
            this.blue = blue;
            this.alpha = alpha;
        }

        public override string ToString()
        {
            // Comma-separated channels in red, green, blue, alpha order, e.g. 255,0,0,128.
            return red.ToString() + "," + green.ToString() + "," + blue.ToString() + "," + alpha.ToString();
        }

        /// <summary>
        /// Reads exactly four bytes in the same order WriteToBinary emits them.
        /// </summary>
        public AItemBasicRGBA(BinaryReader br)
        {
            this.red = br.ReadByte();
            this.green = br.ReadByte();
            this.blue = br.ReadByte();
            this.alpha = br.ReadByte();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);
            bw.Write(this.red);
            bw.Write(this.green);
            bw.Write(this.blue);
            bw.Write(this.alpha);
        }
    }

    /// <summary>
    /// Marker token with no payload; in the binary stream it is only its BIC.
    /// </summary>
    public class AItemBracketClose : AItem
    {
        public const int BIC = 8;

        public AItemBracketClose()
            : base()
        { }

        /// <summary>
        /// Nothing follows the code, so nothing is read.
        /// </summary>
        public AItemBracketClose(BinaryReader br)
        { }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);
        }
    }

    /// <summary>
    /// Opening counterpart of AItemBracketClose, also without a payload; AItemExpression.CheckValid
    /// counts both kinds to test balance.
    /// </summary>
    public class AItemBracketOpen : AItem
    {
        public const int BIC = 9;

        public AItemBracketOpen()
            : base()
        { }

        public AItemBracketOpen(BinaryReader br)
        { }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);
        }
    }

    /// <summary>
    /// A single comparison between two items, with joinType stored alongside it.
    /// </summary>
    public class AItemCondition : AItem
    {
        /// <summary>
        /// Lets the XNA content pipeline accept data that omits joinType.
        /// </summary>
        [ContentSerializerAttribute(Optional = true)]
        public string joinType;

        public AItem item1;
        public AItemBasicString condition;
        public AItem item2;

        public const int BIC = 10;

        /// <summary>
        /// Both sides start as empty AItemVarRef objects and the condition as an empty string item,
        /// so ToString and WriteToBinary find non-null parts on a fresh condition.
        /// </summary>
        public AItemCondition()
            : base()
        {
            item1 = new AItemVarRef();
            condition = new AItemBasicString();
            item2 = new AItemVarRef();
        }


        /// <summary>
        /// Builds text of the form "left is readable-condition right" and puts string operands in
        /// single quotes. For item1 "open" as AItemBasicString, condition "==" and item2 an int 3,
        /// it gives 'open' is X 3, where X is whatever Variable.GetReadableCondition returns.
        /// Subclasses such as AItemVariable are quoted too.
        /// </summary>
        public override string ToString()
        {           
            string str = string.Empty;

            if (item1 as AItemBasicString != null)
            {
                str += "'" + item1.ToString() + "'";
            }
            else
            {
                str += item1.ToString();
            }

            // Placeholder shown when no condition item is set.
            string readableCondition = "<condition>";
            if (this.condition != null)
            {
                readableCondition = Variable.GetReadableCondition(condition.str);
            }
            str += " is " + readableCondition + " ";

            if (item2 as AItemBasicString != null)
            {
                str += "'" + item2.ToString() + "'";
            }
            else
            {
                str += item2.ToString();
            }

           return str;
        }

        /// <summary>
        /// After the BIC come joinType as a length-prefixed string and then three nested items,
        /// each written with its own BIC by WriteToBinary. The middle item is cast to
        /// AItemBasicString, so the stream must hold a string-type item there or the cast throws
        /// InvalidCastException.
        /// </summary>
        public AItemCondition(BinaryReader br)
        {
            this.joinType = br.ReadString();
            this.item1 = AItem.CreateFromBinary(br);
            this.condition = (AItemBasicString)AItem.CreateFromBinary(br);
            this.item2 = AItem.CreateFromBinary(br);
        }

        /// <summary>
        /// Null parts are replaced on the object itself, not only in the output, so writing a
        /// condition also changes it: joinType becomes empty and missing items become placeholders.
        /// The reader then always finds one string plus three items.
        /// </summary>
        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);
            if (joinType == null)
                joinType = string.Empty;
            bw.Write(this.joinType);
            if (item1 == null)
            {
                item1 = new AItem();
            }
            item1.WriteToBinary(bw);
            if (condition == null)
            {
                condition = new AItemBasicString();
            }
            condition.WriteToBinary(bw);
            if (item2 == null)
            {
                item2 = new AItem();
            }
            item2.WriteToBinary(bw);
        }
    }

    /// <summary>
    /// Conversation reference held as text. It inherits from AItemBasicString, so every
    /// as-AItemBasicString check in this file also accepts it.
    /// </summary>
    public class AItemConversation : AItemBasicString
    {
        public const int BIC = 11;

        public AItemConversation()
            : base()
        { }

        public AItemConversation(string str)
            : base(str)
        { }


        /// <summary>
        /// Reads only the string; the caller consumes the BIC. WriteToBinary writes a null str as
        /// empty, so it comes back empty, not null.
        /// </summary>
        public AItemConversation(BinaryReader br)
        {
            this.str = br.ReadString();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);
            if (str == null)
                str = string.Empty;
            bw.Write(this.str);
        }
    }

    /// <summary>
    /// Points at one option inside a conversation by the two IDs.
    /// </summary>
    public class AItemConversationOption : AItem
    {
        public const int BIC = 12;
        public string conversationID;
        public string optionID;

        public AItemConversationOption()
            : base()
        { }

        public AItemConversationOption(string conversationID, string optionID)
            : base()
        {
            this.conversationID = conversationID;
            this.optionID = optionID;
        }

        /// <summary>
        /// Reads conversationID then optionID, matching WriteToBinary.
        /// </summary>
        public AItemConversationOption(BinaryReader br)
        {
            this.conversationID = br.ReadString();
            this.optionID = br.ReadString();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);
            if (conversationID == null)
                conversationID = string.Empty;
            bw.Write(this.conversationID);
            if (optionID == null)
                optionID = string.Empty;
            bw.Write(this.optionID);
        }
    }

    /// <summary>
    /// An ordered token sequence of operands, operators and brackets in written order, e.g. a * ( b
    /// + c ).
    /// </summary>
    public class AItemExpression : AItem
    {
        public const int BIC = 13;
        public List<AItem> items;
        /// <summary>
        /// Unlike the numeric types, this type has pooling on by default.
        /// </summary>
        public static bool usePool = true;
        static QuickPool<AItemExpression> pool = new QuickPool<AItemExpression>(200);

        public AItemExpression()
            : base()
        {
            // Capacity 20 only reserves space; the list grows past it as needed.
            items = new List<AItem>(20);
        }

        /// <summary>
        /// Joins the tokens with single spaces and trims the trailing one, so tokens 2, +, x give
        /// "2 + x"; a null list gives an empty string.
        /// </summary>
        public override string ToString()
        {
            string str = string.Empty;

            if (items != null)
            {
                foreach (AItem aItem in items)
                {
                    str += aItem.ToString() + " ";
                }
            }

            return str.Trim();
        }

        /// <summary>
        /// Shallow syntax check. It fails for an empty list, for unequal numbers of open and close
        /// brackets, and for two neighbouring tokens of the same kind: two numeric items, two
        /// AItemBasicString-derived items or two operators. Only the bracket totals are compared,
        /// so their order is not checked.
        /// </summary>
        public bool CheckValid()
        {
            if (items.Count <= 0)
            {
                return false;
            }

            int bracketOpens = CountItemsOfType<AItemBracketOpen>(items);
            int bracketCloses = CountItemsOfType<AItemBracketClose>(items);
            if (bracketOpens != bracketCloses)
            {
                return false;
            }

            // Holds the most recent non-bracket token, except that the first token is stored even
            // when it is a bracket.
            AItem lastItem = null;

            foreach (AItem curAItem in items)
            {
                if (lastItem == null)
                {
                    lastItem = curAItem;
                    continue;
                }

                if (lastItem.isNumericAItem() == true && curAItem.isNumericAItem() == true)
                {
                    return false;
                }

                // AItemVariable and AItemConversation derive from AItemBasicString, so two
                // neighbouring variables such as x y also fail here.
                if (lastItem as AItemBasicString != null && curAItem as AItemBasicString != null)
                {
                    return false;
                }

                if (lastItem as AItemOperator != null && curAItem as AItemOperator != null)
                {
                    return false;
                }

                if (curAItem as AItemBracketOpen != null || curAItem as AItemBracketClose != null)
                {
                    // Brackets are skipped so that in a * ( b + c ), '*' is compared with 'b'
                }
                else
                {
                    lastItem = curAItem;
                }
            }

            return true;
        }

        /// <summary>
        /// Counts by runtime type with is, so subclasses of T are counted as T.
        /// </summary>
        private static int CountItemsOfType<T>(List<AItem> items)
        {
            int count = 0;
            foreach (AItem curAItem in items)
            {
                if (curAItem is T)
                    count++;
            }
            return count;
        }

        /// <summary>
        /// When pooling, the list of the returned instance is cleared so the caller always starts
        /// with no tokens; without pooling the constructor already gives an empty list.
        /// </summary>
        public static AItemExpression GetNextFromPool()
        {
            AItemExpression iNew = null;

            if (usePool == true)
            {
                iNew = pool.GetNewValidObject();
                iNew.items.Clear();
            }
            else
            {
                iNew = new AItemExpression();
            }

            return iNew;
        }

        /// <summary>
        /// Reads BIC-tagged tokens until GAction.BIC_ExitCollection. A nested AItemExpression is
        /// read by a recursive call that consumes its own end marker, so the outer loop resumes at
        /// the next token of its level. A code that matches no case adds nothing, and reading
        /// continues with the next four bytes. The stream must contain the end marker, or ReadInt32
        /// throws EndOfStreamException once the data runs out.
        /// </summary>
        public AItemExpression(BinaryReader br)
        {
            items = new List<AItem>();
            bool finished = false;
            while (!finished)
            {
                int bic = br.ReadInt32();
                switch (bic)
                {
                    case AItemBasicByte.BIC: items.Add(new AItemBasicByte(br)); break;
                    case AItemBasicFloat.BIC: items.Add(new AItemBasicFloat(br)); break;
                    case AItemBasicInt.BIC: items.Add(new AItemBasicInt(br)); break;
                    case AItemBasicRGBA.BIC: items.Add(new AItemBasicRGBA(br)); break;
                    case AItemBasicString.BIC: items.Add(new AItemBasicString(br)); break;
                    case AItemBracketOpen.BIC: items.Add(new AItemBracketOpen(br)); break;
                    case AItemBracketClose.BIC: items.Add(new AItemBracketClose(br)); break;
                    case AItemCondition.BIC: items.Add(new AItemCondition(br)); break;
                    case AItemConversation.BIC: items.Add(new AItemConversation(br)); break;
                    case AItemConversationOption.BIC: items.Add(new AItemConversationOption(br)); break;
                    case AItemExpression.BIC: items.Add(new AItemExpression(br)); break;
                    case AItemGUI.BIC: items.Add(new AItemGUI(br)); break;
                    case AItemGUIControl.BIC: items.Add(new AItemGUIControl(br)); break;
                    case AItemObject.BIC: items.Add(new AItemObject(br)); break;
                    case AItemOperator.BIC: items.Add(new AItemOperator(br)); break;
                    case AItemRoom.BIC: items.Add(new AItemRoom(br)); break;
                    case AItemScript.BIC: items.Add(new AItemScript(br)); break;
                    case AItemScriptCall.BIC: items.Add(new AItemScriptCall(br)); break;
                    case AItemVariable.BIC: items.Add(new AItemVariable(br)); break;
                    case AItemVariablePos.BIC: items.Add(new AItemVariablePos(br)); break;
                    case AItemVarRef.BIC: items.Add(new AItemVarRef(br)); break;
                    case AItemWalkBox.BIC: items.Add(new AItemWalkBox(br)); break;
                    case AItemXY.BIC: items.Add(new AItemXY(br)); break;

                    // ending tag
                    case GAction.BIC_ExitCollection: finished = true; break;
                }
            }
        }

        /// <summary>
        /// Writes the BIC 13, each token with its own code, and then the end marker that stops the
        /// reading loop. Tokens 1 + 2 therefore produce 13, three tagged tokens and
        /// BIC_ExitCollection.
        /// </summary>
        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);
            foreach (AItem item in items)
            {
                item.WriteToBinary(bw);
            }
            bw.Write(GAction.BIC_ExitCollection);
        }
    }

    /// <summary>
    /// Reference to a GUI by its ID; ToString returns the bare ID.
    /// </summary>
    public class AItemGUI : AItem
    {
        public const int BIC = 14;
        public string guiID;

        public AItemGUI()
            : base()
        { }

        public AItemGUI(string guiID)
            : base()
        {
            this.guiID = guiID;
        }

        public override string ToString()
        {
            return this.guiID;
        }

        public AItemGUI(BinaryReader br)
        {
            this.guiID = br.ReadString();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);
            if (this.guiID == null)
                guiID = string.Empty;
            bw.Write(this.guiID);
        }
    }

    /// <summary>
    /// A control within a GUI; ToString joins the two IDs with a dot, e.g. "inventory.slot1".
    /// </summary>
    public class AItemGUIControl : AItem
    {
        public const int BIC = 15;
        public string guiID;
        public string controlID;

        public AItemGUIControl()
            : base()
        { }

        public AItemGUIControl(string guiID, string controlID)
            : base()
        {
            this.guiID = guiID;
            this.controlID = controlID;
        }

        public override string ToString()
        {
            return guiID + "." + controlID;
        }

        /// <summary>
        /// Reads guiID then controlID, the same order WriteToBinary uses.
        /// </summary>
        public AItemGUIControl(BinaryReader br)
        {
            this.guiID = br.ReadString();
            this.controlID = br.ReadString();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);
            if (this.guiID == null)
                guiID = string.Empty;
            bw.Write(this.guiID);
            if (this.controlID == null)
                controlID = string.Empty;
            bw.Write(this.controlID);
        }
    }

    /// <summary>
    /// A named list of items; listID is serialized but left out of ToString.
    /// </summary>
    public class AItemList : AItem
    {
        public const int BIC = 16;
        public AItemBasicString listID;
        public List<AItem> items;

        public AItemList()
            : base()
        {
            items = new List<AItem>();
        }

        /// <summary>
        /// Numbers each item from 0 and joins the entries with " ,". Items 5 and x give "0) 5 ,1) x
        /// ," before trimming. Trim(',') drops the final comma and the second Trim removes the
        /// space before it, giving "0) 5 ,1) x".
        /// </summary>
        public override string ToString()
        {            
            string str = string.Empty;
            int i = 0;            
            if (items != null)
            {
                foreach (AItem aItem in items)
                {
                    str += i + ") " + aItem.ToString() + " ,";
                    i++;
                }
            }

            return str.Trim(new char[]{','}).Trim();
        }

        /// <summary>
        /// After the BIC comes listID as one nested item, which must be a string type for the cast
        /// to succeed. The tokens then follow and are read as in AItemExpression up to
        /// GAction.BIC_ExitCollection.
        /// </summary>
        public AItemList(BinaryReader br)
        {
            this.listID = (AItemBasicString)AItem.CreateFromBinary(br);
            items = new List<AItem>();
            bool finished = false;
            while (!finished)
            {
                int bic = br.ReadInt32();
                switch (bic)
                {
                    case AItemBasicByte.BIC: items.Add(new AItemBasicByte(br)); break;
                    case AItemBasicFloat.BIC: items.Add(new AItemBasicFloat(br)); break;
                    case AItemBasicInt.BIC: items.Add(new AItemBasicInt(br)); break;
                    case AItemBasicRGBA.BIC: items.Add(new AItemBasicRGBA(br)); break;
                    case AItemBasicString.BIC: items.Add(new AItemBasicString(br)); break;
                    case AItemBracketOpen.BIC: items.Add(new AItemBracketOpen(br)); break;
                    case AItemBracketClose.BIC: items.Add(new AItemBracketClose(br)); break;
                    case AItemCondition.BIC: items.Add(new AItemCondition(br)); break;
                    case AItemConversation.BIC: items.Add(new AItemConversation(br)); break;
                    case AItemConversationOption.BIC: items.Add(new AItemConversationOption(br)); break;
                    case AItemExpression.BIC: items.Add(new AItemExpression(br)); break;
                    case AItemGUI.BIC: items.Add(new AItemGUI(br)); break;
                    case AItemGUIControl.BIC: items.Add(new AItemGUIControl(br)); break;
                    case AItemObject.BIC: items.Add(new AItemObject(br)); break;
                    case AItemOperator.BIC: items.Add(new AItemOperator(br)); break;
                    case AItemRoom.BIC: items.Add(new AItemRoom(br)); break;
                    case AItemScript.BIC: items.Add(new AItemScript(br)); break;
                    case AItemScriptCall.BIC: items.Add(new AItemScriptCall(br)); break;
                    case AItemVariable.BIC: items.Add(new AItemVariable(br)); break;
                    case AItemVariablePos.BIC: items.Add(new AItemVariablePos(br)); break;
                    case AItemVarRef.BIC: items.Add(new AItemVarRef(br)); break;
                    case AItemWalkBox.BIC: items.Add(new AItemWalkBox(br)); break;
                    case AItemXY.BIC: items.Add(new AItemXY(br)); break;

                    // ending tag
                    case GAction.BIC_ExitCollection: finished = true; break;
                }
            }
        }

        /// <summary>
        /// A null listID is replaced on the object by an empty string item, so the reader always
        /// finds one item before the tokens.
        /// </summary>
        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);
            if (listID == null)
            {
                listID = new AItemBasicString();
            }
            listID.WriteToBinary(bw);
            foreach (AItem item in items)
            {
                item.WriteToBinary(bw);
            }
            bw.Write(GAction.BIC_ExitCollection);
        }
    }

    /// <summary>
    /// protobuf-net maps the public instance fields, roomID and objectID, without per-field
    /// attributes; the static pool fields are not included. The field numbers are inferred, so
    /// renaming or adding public fields can change how saved data is read.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class AItemObject : AItem
    {
        public const int BIC = 17;
        public string roomID;
        public string objectID;

        /// <summary>
        /// Pooling is on by default for object references.
        /// </summary>
        public static bool usePool = true;
        static QuickPool<AItemObject> pool = new QuickPool<AItemObject>(200);

        public AItemObject()
            : base()
        { }

        public AItemObject(string roomID, string objectID)
            : base()
        {
            this.roomID = roomID;
            this.objectID = objectID;
        }

        public override string ToString()
        {
            return this.objectID;
        }

        /// <summary>
        /// Supports only == and !=; any other operator, or an operand that is not an AItemObject,
        /// yields false. Room and object IDs are compared case-insensitively via ToUpper, so
        /// ("Hall","Door") equals ("HALL","door"). Both items need non-null IDs, since ToUpper is
        /// called on each. != is true when either ID differs.
        /// </summary>
        public override bool CompareWith(AItem other, string condition)
        {
            AItemObject iNew = other as AItemObject;
            if (iNew == null)
            {
                return false;
            }

            switch (condition)
            {
                case "==":
                    if (this.roomID.ToUpper() == iNew.roomID.ToUpper() &&
                        this.objectID.ToUpper() == iNew.objectID.ToUpper())
                        return true;
                    else
                        return false;
                case "!=":
                    if (this.roomID.ToUpper() != iNew.roomID.ToUpper() ||
                        this.objectID.ToUpper() != iNew.objectID.ToUpper())
                        return true;
                    else
                        return false;
            }

            return false;
        }

        /// <summary>
        /// Sets both IDs on the returned instance whether it is pooled or new.
        /// </summary>
        public static AItemObject GetNextFromPool(string roomID, string objectID)
        {
            AItemObject iNew = null;

            if (usePool == true)
            {
                iNew = pool.GetNewValidObject();
            }
            else
            {
                iNew = new AItemObject();
            }

            iNew.roomID = roomID;
            iNew.objectID = objectID;

            return iNew;
        }

        public AItemObject(BinaryReader br)
        {
            this.roomID = br.ReadString();
            this.objectID = br.ReadString();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);
            if (this.roomID == null)
                roomID = string.Empty;
            bw.Write(this.roomID);
            if (this.objectID == null)
                objectID = string.Empty;
            bw.Write(this.objectID);
        }
    }

    /// <summary>
    /// The constants hold the symbols for +, -, * and /. operatorType itself is a free string and
    /// is written as stored.
    /// </summary>
    public class AItemOperator : AItem
    {
        public const string otPlus      = "+";
        public const string otMinus   = "-";
        public const string otMultiply = "*";
        public const string otDivide   = "/";

        public const int BIC = 18;
        public string operatorType;
        public static bool usePool = false;
        static QuickPool<AItemOperator> pool = new QuickPool<AItemOperator>(200);

        public AItemOperator()
            : base()
        { }

        public AItemOperator(string operatorType)
            : base()
        {
            this.operatorType = operatorType;
        }

        public override string ToString()
        {
            return operatorType;
        }

        public static AItemOperator GetNextFromPool(string opType)
        {
            AItemOperator iNew = null;

            if (usePool == true)
            {
                iNew = pool.GetNewValidObject();
            }
            else
            {
                iNew = new AItemOperator();
            }

            iNew.operatorType = opType;

            return iNew;
        }


        /// <summary>
        /// Reads the operator symbol as a string; ToString returns it unchanged, so an expression
        /// prints its operators as stored.
        /// </summary>
        public AItemOperator(BinaryReader br)
        {
            this.operatorType = br.ReadString();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);
            if (this.operatorType == null)
                operatorType = string.Empty;
            bw.Write(this.operatorType);
        }
    }

    /// <summary>
    /// Reference to a room by its ID.
    /// </summary>
    public class AItemRoom : AItem
    {
        public const int BIC = 19;
        public string roomID;

        public AItemRoom()
            : base()
        { }

        public AItemRoom(string roomID)
            : base()
        {
            this.roomID = roomID;
        }

        public override string ToString()
        {
            return this.roomID;
        }

        /// <summary>
        /// Returns an existing room item as is and wraps the text of any AItemBasicString-derived
        /// item as a new room ID, so a variable named "kitchen" becomes room "kitchen". Other types
        /// return null. The wrapper is a new object, not a pooled one.
        /// </summary>
        public static AItemRoom CastToRoom(AItem item)
        {
            AItemRoom aItemRoom = item as AItemRoom;
            if (aItemRoom != null)
            {
                return aItemRoom;
            }

            AItemBasicString aItemString = item as AItemBasicString;
            if (aItemString != null)
            {
                return new AItemRoom(aItemString.str);
            }

            return null;
        }

        public AItemRoom(BinaryReader br)
        {
            this.roomID = br.ReadString();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);
            if (this.roomID == null)
                roomID = string.Empty;
            bw.Write(this.roomID);
        }
    }

    /// <summary>
    /// Identifies a script by its room and script IDs; protobuf-net maps it the same way as
    /// AItemObject.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class AItemScript : AItem
    {
        public const int BIC = 20;
        public string roomID;
        public string scriptID;

        public AItemScript()
            : base()
        { }

        public AItemScript(string roomID, string scriptID)
            : base()
        {
            this.roomID = roomID;
            this.scriptID = scriptID;
        }

        /// <summary>
        /// Reads roomID then scriptID, matching WriteToBinary.
        /// </summary>
        public AItemScript(BinaryReader br)
        {
            this.roomID = br.ReadString();
            this.scriptID = br.ReadString();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);
            if (this.roomID == null)
                roomID = string.Empty;
            bw.Write(this.roomID);
            if (this.scriptID == null)
                scriptID = string.Empty;
            bw.Write(this.scriptID);
        }
    }

    /// <summary>
    /// Boolean flag item without a BIC of its own; ToString lowercases the value, so true prints as
    /// "true".
    /// </summary>
    public class AItemSkip : AItem
    {
        public bool bVal;

        public AItemSkip()
            : base()
        { }

        public AItemSkip(bool skip)
            : base()
        {
            bVal = skip;
        }

        public override string ToString()
        {
            return bVal.ToString().ToLower();
        }
    }

    /// <summary>
    /// A variable name stored in the inherited str field. Its own BIC lets the reader rebuild it as
    /// AItemVariable instead of a plain string.
    /// </summary>
    public class AItemVariable : AItemBasicString
    {
        public const int BIC = 22;

        /// <summary>
        /// With no explicit chain, the parameterless AItemBasicString constructor runs implicitly.
        /// </summary>
        public AItemVariable()
        {
        }

        public AItemVariable(string str)
            : base(str)
        { }

        public override string ToString()
        {
            return this.str.ToString();
        }

        /// <summary>
        /// The payload is the name string only; WriteToBinary writes a null name as empty.
        /// </summary>
        public AItemVariable(BinaryReader br)
        {
            this.str = br.ReadString();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);
            if (this.str == null)
                str = string.Empty;
            bw.Write(this.str);
        }
    }

    /// <summary>
    /// A variable with an optional position item, which ToString prints in square brackets.
    /// </summary>
    public class AItemVariablePos : AItemVariable
    {
        public const int BIC = 23;

        public AItem position;

        public AItemVariablePos()
        { }

        public AItemVariablePos(string str)
            : base(str)
        { }

        public AItemVariablePos(string str, AItem pos)
            : base(str)
        {
            this.position = pos;
        }

        /// <summary>
        /// Upper-cases the name and appends the position in brackets. Name "score" with an int
        /// position 3 gives "SCORE[3]", and without a position only "SCORE".
        /// </summary>
        public override string ToString()
        {
            string data = this.str.ToUpper();
            if (position != null)
            {
                data += "[" + position.ToString() + "]";
            }

            return data;
        }


        /// <summary>
        /// Unlike in AItemVariable, the position item comes before the name. The two layouts
        /// differ, so the two readers cannot be swapped.
        /// </summary>
        public AItemVariablePos(BinaryReader br)
        {
            this.position = AItem.CreateFromBinary(br);
            this.str = br.ReadString();
        }

        /// <summary>
        /// A null position is replaced on the object itself by a new AItem, so the reader always
        /// finds an item before the name.
        /// </summary>
        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);
            if (position == null)
            {
                position = new AItem();
            }
            position.WriteToBinary(bw);
            if (this.str == null)
                str = string.Empty;
            bw.Write(this.str);
        }
    }

    /// <summary>
    /// Points at a variable on an owning item such as an object or GUI; when printing, either part
    /// may be missing.
    /// </summary>
    public class AItemVarRef : AItem
    {
        public const int BIC = 24;

        public AItem item;
        public AItemVariable variable;

        public AItemVarRef()
        { }

        public AItemVarRef(AItem item, AItemVariable variable)
        { 
            this.item = item;
            this.variable = variable;
        }

        /// <summary>
        /// Builds the readable text. For an AItemObject named "door", if
        /// Variable.GetReadableVariable returns "OPEN", the result is "door's OPEN". The readable
        /// value "NOVARIABLE" gives just "door", and a room ID of "LOCAL" gives just "OPEN". A GUI
        /// item is named by its guiID the same way. Any other item, including AItemGUIControl, uses
        /// its own ToString, and a null item gives an empty string.
        /// </summary>
        string getItemString ()
        {
            string data = string.Empty;
            string room = "<room>";
            string characterOrObject = "<object/character>";
            // Stays true unless the object belongs to the "LOCAL" room; false means the variable
            // text stands alone without an owner prefix.
            bool isLocalObjectType = true;
            AItemObject itemObject = item as AItemObject;
            if (itemObject != null)
            {
                room = itemObject.roomID;
                characterOrObject = itemObject.objectID;
                if (room == "LOCAL")
                {
                    isLocalObjectType = false;
                }
            }

            AItemGUI guiItem = item as AItemGUI;
            if (guiItem != null)
            {
                characterOrObject = guiItem.guiID;
            }

            AItemGUIControl guiItemCtrl = item as AItemGUIControl;
            if (guiItemCtrl != null)
            {
                characterOrObject = guiItemCtrl.ToString();
            }

            // Placeholder shown when no variable is set.
            string readableVariable = "<variable>";
            if (this.variable != null)
            {
                readableVariable = Variable.GetReadableVariable(variable.ToString());
            }

            if (itemObject != null ||
                guiItem != null)
            {
                bool isForeignObject = false;
                string isForeignObjectExtraStr = string.Empty;
                if (isForeignObject == true)
                {
                    isForeignObjectExtraStr = " (" + room + ")";
                }

                if (readableVariable == "NOVARIABLE")
                {
                    data += characterOrObject + isForeignObjectExtraStr;
                }
                
                else if (isLocalObjectType == false)
                {
                    data += readableVariable;
                }
                else
                {
                    data += characterOrObject + isForeignObjectExtraStr + "'s " + readableVariable;
                }
            }
            else
            {
                if (item != null)
                {
                    data += item.ToString();
                }
            }

            return data;
        }

        public override string ToString()
        {
            string data = string.Empty;

            data += getItemString();

            return data;
        }

        /// <summary>
        /// Two nested items follow the BIC: the target item, then the variable. The variable is
        /// cast to AItemVariable, so the stream must hold a variable type there or the cast throws
        /// InvalidCastException.
        /// </summary>
        public AItemVarRef(BinaryReader br)
        {
            this.item = AItem.CreateFromBinary(br);
            this.variable = (AItemVariable)AItem.CreateFromBinary(br);
        }

        /// <summary>
        /// Nulls are replaced on the object itself by a bare AItem and an empty AItemVariable, so
        /// the reader always sees two items.
        /// </summary>
        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);
            if (item == null)
            {
                item = new AItem();
            }
            item.WriteToBinary(bw);
            if (variable == null)
            {
                variable = new AItemVariable();
            }
            variable.WriteToBinary(bw);
        }
    }

    /// <summary>
    /// A walk box within a room; ToString shows only walkBoxID.
    /// </summary>
    public class AItemWalkBox : AItem
    {
        public const int BIC = 25;
        public string roomID;
        public string walkBoxID;

        public AItemWalkBox()
            : base()
        { }

        public AItemWalkBox(string roomID, string walkBoxID)
            : base()
        {
            this.roomID = roomID;
            this.walkBoxID = walkBoxID;
        }

        public override string ToString()
        {
            return walkBoxID;
        }

        /// <summary>
        /// Reads roomID then walkBoxID, matching WriteToBinary.
        /// </summary>
        public AItemWalkBox(BinaryReader br)
        {
            this.roomID = br.ReadString();
            this.walkBoxID = br.ReadString();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);
            if (this.roomID == null)
                roomID = string.Empty;
            bw.Write(this.roomID);
            if (this.walkBoxID == null)
                walkBoxID = string.Empty;
            bw.Write(this.walkBoxID);
        }
    }

    /// <summary>
    /// An integer coordinate pair; ToString gives "x,y", e.g. "120,45".
    /// </summary>
    public class AItemXY : AItem
    {
        public const int BIC = 26;
        public int x;
        public int y;

        public AItemXY()
            : base()
        { }

        public AItemXY(int x, int y)
            : base()
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString()
        {
            return x + "," + y;
        }

        /// <summary>
        /// Reads two four-byte ints, x first, as WriteToBinary writes them.
        /// </summary>
        public AItemXY(BinaryReader br)
        {
            this.x = br.ReadInt32();
            this.y = br.ReadInt32();
        }

        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);
            bw.Write(this.x);
            bw.Write(this.y);
        }
    }

}
