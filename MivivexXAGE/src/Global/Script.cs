/*
 * Holds a script: a named, ordered list of actions, plus parameters and local variables, used both
 * when editing and when the game runs. The editor reorders actions, looks up variables and
 * parameters by case-insensitive ID, and builds labels. CalculateActionLevels works out each
 * action's nesting depth from its IF, WHILE, ELSE and ENDIF markers, and the result is kept until
 * it is worked out again. A sequence of scripts is read from and written to binary streams; a
 * sentinel ID marks the end of a sequence, and a static flag reports when that sentinel has been
 * read. COption extends Script for conversation options and adds display text and visibility
 * flags.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using Mivivex.XAGE.Global;

namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// Script class for use by the editor and the engine. A script is a list of actions that alter the state of the
    /// game object. 
    /// </summary>
    [XmlInclude(typeof(ActionConversationChangeOptionStatus)),
    XmlInclude(typeof(ActionConversationEnd)),
    XmlInclude(typeof(ActionConversationReturn)),
    XmlInclude(typeof(ActionChangePlayer)),
    XmlInclude(typeof(ActionChangeRoom)),
    XmlInclude(typeof(ActionChangeRoomCharacter)),
    XmlInclude(typeof(ActionCutSceneBreakpointFinal)),
    XmlInclude(typeof(ActionCutSceneEnd)),
    XmlInclude(typeof(ActionCutSceneMini)),
    XmlInclude(typeof(ActionConversationStart)),
    XmlInclude(typeof(AItemWalkBox)),
    XmlInclude(typeof(ActionCutSceneBreakpoint)),
    XmlInclude(typeof(ActionCameraSnapToFocus)),

    XmlInclude(typeof(AItemObject)),
    XmlInclude(typeof(AItemVariable)),
    XmlInclude(typeof(AItemVariablePos)),
    XmlInclude(typeof(ActionIF)),
    XmlInclude(typeof(AItemBasicString)),
    XmlInclude(typeof(AItemCondition)),
    XmlInclude(typeof(ActionCameraChangeBoundary)),
    XmlInclude(typeof(ActionCameraChangeXY)),
    ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllPublic),
    XmlInclude(typeof(ActionSectionEnd)),
    XmlInclude(typeof(ActionSetTimer)),
    XmlInclude(typeof(ActionSetRoomTexture)),
    XmlInclude(typeof(ActionTalk)),
    XmlInclude(typeof(ActionVariableSet)),
    XmlInclude(typeof(ActionVariableChange)),
    XmlInclude(typeof(ActionStandStill)),
    XmlInclude(typeof(ActionStayFacing)),
    XmlInclude(typeof(ActionStopFacing)),

    XmlInclude(typeof(ActionVariableChangeByVariable)),
    XmlInclude(typeof(ActionWalk)),
    XmlInclude(typeof(ActionWalkBoxChangeActive)),
    XmlInclude(typeof(ActionVariableSetToValue)),
    XmlInclude(typeof(ActionVariableSetToVariable)),
    XmlInclude(typeof(ActionVariableChangeByValue)),
    XmlInclude(typeof(ActionSoundPlay)),
    XmlInclude(typeof(ActionRunCustomAnimation)),
    XmlInclude(typeof(ActionRunViewAnimation)),
    XmlInclude(typeof(ActionRunScript)),
    XmlInclude(typeof(ActionReach)),
    XmlInclude(typeof(ActionRepeatScript)),
    XmlInclude(typeof(ActionResumePreviousScript)),
    XmlInclude(typeof(ActionCameraChangeFocus)),
    XmlInclude(typeof(ActionShakeScreen)),
    XmlInclude(typeof(ActionSoundLoad)),
    XmlInclude(typeof(ActionRunScriptFAF)),
    XmlInclude(typeof(ActionRunOption)),
    XmlInclude(typeof(ActionScriptComment)),
    XmlInclude(typeof(AItemVarRef)),
    ProtoBuf.ProtoInclude(1000, typeof(COption)),
    XmlInclude(typeof(VariableList)),
    XmlInclude(typeof(AItemRoom)),
    XmlInclude(typeof(AItemScript)),
    XmlInclude(typeof(AItemScriptCall)),
    XmlInclude(typeof(AItemBracketOpen)),
    XmlInclude(typeof(AItemExpression)),
    XmlInclude(typeof(AItemXY)),
    XmlInclude(typeof(AItemList)),
    XmlInclude(typeof(AItemOperator)),
    XmlInclude(typeof(AItemBracketClose)),
    XmlInclude(typeof(AItemGUIControl)),
    XmlInclude(typeof(AItemAction)),
    XmlInclude(typeof(AItemBasicBool)),
    XmlInclude(typeof(AItemBasicByte)),
    XmlInclude(typeof(ActionWalkBoxChangeOnEnter)),
    XmlInclude(typeof(ActionWHILE)),

    XmlInclude(typeof(AItem)),
    XmlInclude(typeof(AItemConversation)),
    XmlInclude(typeof(AItemConversationOption)),
    XmlInclude(typeof(AItemGUI)),
    XmlInclude(typeof(AItemBasicFloat)),
    XmlInclude(typeof(AItemBasicInt)),
    XmlInclude(typeof(AItemBasicRGBA)),
    XmlInclude(typeof(ActionFaceDirection)),
    XmlInclude(typeof(ActionFace)),
    XmlInclude(typeof(ActionFaceXY)),
    XmlInclude(typeof(ActionIF_OV)),
    XmlInclude(typeof(ActionIF_OO)),
    XmlInclude(typeof(ActionDevTemporary)),
    XmlInclude(typeof(ActionELSE)),
    XmlInclude(typeof(ActionENDIF)),
    XmlInclude(typeof(ActionCutSceneStart)),
    XmlInclude(typeof(ActionDebug)),
    XmlInclude(typeof(ActionMusicStop)),
    XmlInclude(typeof(ActionMusicPlay)),
    XmlInclude(typeof(ActionPauseUntilTE)),
    XmlInclude(typeof(ActionPause)),
    XmlInclude(typeof(ActionMove)),
    XmlInclude(typeof(ActionIoLoadGame)),
    XmlInclude(typeof(ActionIoSaveGame)),
    XmlInclude(typeof(ActionInventoryAdd)),
    XmlInclude(typeof(ActionInventoryRemove))]
    public class Script
    {
        // These uppercase codes are matched by GetReadableScript after the ID has been uppercased.
        public const string ssDoOnce = "DOONCE";
        public const string ssHasTimerExpired = "TIMEREXP";
        public const string ssRandom = "RANDOM";
        public const string ssGetSaveID = "GETSAVEID";
        public const string ssChar_HasInv = "HASINV";

        // Matching ignores case through ToUpper, so "random" gives "Random". An ID that matches no
        // code is returned unchanged in its original case, and a null scriptID throws.
        public static string GetReadableScript(string scriptID)
        {
            switch (scriptID.ToUpper())
            {
                case ssDoOnce:
                    return "DoOnce";
                case ssHasTimerExpired:
                    return "HasTimerExpired";
                case ssRandom:
                    return "Random";
                case ssGetSaveID:
                    return "GetSaveID";
                case ssChar_HasInv:
                    return "HasInventory";
            }
            return scriptID;
        }

        // This is static, so every Script shares one flag; the binary constructor sets it after
        // each read, which lets a reader stop once the end sentinel has been read.
        public static bool BIN_EOF = false;

        [XmlAttribute("id")]
        public string id;

        [XmlElement("Paramater")]
        public List<Variable> Paramaters = null;

        [XmlElement("ReturnType")]
        public string ReturnType;

        [XmlElement("ExposeToGlobal")]
        public bool ExposeToGlobal = false;

        [XmlElement("ExtensionMethod")]
        public bool ExtensionMethod = false;

        // XmlIgnore keeps actions and local variables out of XML, so XML carries only the id,
        // parameters, return type and the two flags; actions travel through the binary methods.
        [XmlIgnore]
        public List<GAction> Actions = null;

        [XmlIgnore]
        public List<Variable> Variables = null;

        private int[] _actionLevels;

        // Holds the cached nesting depth of each action, one entry per element of Actions; it is
        // null until CalculateActionLevels runs.
        [XmlIgnore]
        public int[] actionLevels;

        // Both constructors create empty lists, so Actions, Paramaters and Variables are not null
        // after construction.
        public Script(string ID)
        {
            id = ID;

            Actions = new List<GAction>();
            Paramaters = new List<Variable>();
            Variables = new List<Variable>();
        }

        public Script()
        {
            Actions = new List<GAction>();
            Paramaters = new List<Variable>();
            Variables = new List<Variable>();
        }

        public override string ToString()
        {
            return "Script: " + id;
        }

        // Replaces the variable list rather than clearing it, so code still holding the old list
        // keeps its contents.
        public void ClearVariableList()
        {
            Variables = new List<Variable>();
        }

        public string getID
        {
            get
            {
                return id;
            }
        }

        #region actions
        // Puts a copy of the action one place earlier, then removes the original, which has
        // shifted to index + 1. For example, [A,B,C] with index 2 becomes [A,C,B,C] and then
        // [A,C,B], and the method returns 1. Index 0 is left as it is. Nothing here resets
        // actionLevels.
        public int MoveActionUp(int index)
        {
            if (index > 0)
            {
                Actions.Insert(index - 1, Actions[index]);
                Actions.RemoveAt(index + 1);
                return index - 1;
            }
            return index;
        }

        // Puts a copy two places on, then removes the original at index. For example, [A,B,C] with
        // index 0 becomes [A,B,A,C] and then [B,A,C], and the method returns 1. The last index is
        // left as it is.
        public int MoveActionDown(int index)
        {
            if (index + 1 < Actions.Count)
            {
                Actions.Insert(index + 2, Actions[index]);
                Actions.RemoveAt(index);
                return index + 1;
            }
            return index;
        }
        #endregion

        #region variables
        // For example, room "hall" and id "s1" give "SCRIPT:hall~s1".
        public virtual string getNodeTag(string roomID)
        {
            return "SCRIPT:" + roomID + "~" + id;
        }

        public void AddVariable(Variable item)
        {
            Variables.Add(item);
        }

        public void DeleteVariable(int index)
        {
            Variables.RemoveAt(index);
        }

        public void InsertVariable(int index, Variable item)
        {
            Variables.Insert(index, item);
        }

        // Compares IDs ordinally without regard to case and returns the first match, so with
        // duplicates the earlier one wins; returns -1 when none match.
        public int GetVariableIndex(string ID)
        {
            int i = 0;
            foreach (Variable v in Variables)
            {
                if (String.Compare(ID, v.id, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return i;
                }
                i++;
            }

            return -1;
        }

        public string[] GetVariableIDList()
        {
            List<string> vList = new List<string>();

            foreach (Variable v in Variables)
            {
                vList.Add(v.id);
            }

            return vList.ToArray();
        }

        // Each ID gets a literal '$' in front, for example "count" becomes "$count".
        public string[] GetVariableIDListPrefixed()
        {
            string[] vList = GetVariableIDList();
            List<string> pList = new List<string>();

            foreach (string s in vList)
            {
                pList.Add('$' + s);
            }

            return pList.ToArray();
        }

        // Removes the first character for as long as varID starts with Variable.prefix, then looks
        // the ID up among the local variables. It returns that variable's value, or null if the ID
        // is not found; parameters are not searched.
        public AItem GetValueFromVariableID(string varID)
        {
            while (varID.StartsWith(Variable.prefix))
            {
                varID = varID.Substring(1, varID.Length - 1);
            }

            int index = GetVariableIndex(varID);

            if (index >= 0)
            {
                return Variables[index].value;
            }
            return null;
        }

        // Searches Paramaters the same way GetVariableIndex searches Variables, returning -1 when
        // nothing matches.
        public int GetParamaterIndex(string ID)
        {
            int i = 0;
            foreach (Variable v in Paramaters)
            {
                if (String.Compare(ID, v.id, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return i;
                }
                i++;
            }

            return -1;
        }
        #endregion

        // Works out the levels only when none exist, so after actions are added, removed or moved,
        // CalculateActionLevels must be called directly to refresh them.
        public void EnsureActionLevelsCreated()
        {
            if (actionLevels == null)
            {
                CalculateActionLevels();
            }
        }

        // Gives each action a depth. ELSE and ENDIF lower the depth before they are recorded, so
        // they line up with their IF; IF, WHILE, IF_OO, IF_OV and ELSE raise it after. Disabled
        // actions are still recorded but change nothing. The depth never goes below 0. For
        // example, IF, Talk, ELSE, Talk, ENDIF gives 0, 1, 0, 1, 0.
        public void CalculateActionLevels()
        {
            int currentLevel = 0;
            List<int> levels = new List<int>();

            foreach (GAction a in Actions)
            {
                if (!a.disabled)
                {
                    switch (a.type)
                    {
                        case "ELSE":
                        case "ENDIF":
                            currentLevel--;
                            break;
                    }
                }
                if (currentLevel < 0)
                {
                    currentLevel = 0;
                }
                levels.Add(currentLevel);
                if (!a.disabled)
                {
                    switch (a.type)
                    {
                        case "IF":
                        case "WHILE":
                        case "IF_OO":
                        case "IF_OV":
                        case "ELSE":
                            currentLevel++;
                            break;
                    }
                }
            }
            actionLevels = levels.ToArray();
        }

        /// <summary>
        /// Create a script object from a BinaryReader stream.
        /// IE, from binary data
        /// </summary>
        /// <param name="br"></param>
        public Script(BinaryReader br) : this()
        {
            BIN_EOF = LoadFromBinary(br);
        }

        // Returns true when the sentinel ID "BIN_EOF" is read. In that case no actions are read
        // and id keeps the sentinel.
        public bool LoadFromBinary(BinaryReader br)
        {
            id = br.ReadString();
            if (id == "BIN_EOF")
            {
                return true;
            }
            // GAction.LoadFromBinary reads the actions that follow the ID, up to the terminator
            // that WriteToBinary puts after them.
            Actions = GAction.LoadFromBinary(br);
            return false;
        }

        // Writes the ID, then each action that is neither a comment nor disabled, then the
        // collection terminator. Parameters and variables are not written.
        public void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(id);

            foreach (GAction a in Actions)
            {
                if (((a as ActionScriptComment) == null) && (!a.disabled))
                    a.WriteToBinary(bw);
            }

            bw.Write(GAction.BIC_ExitCollection);
        }
    }

    [ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllPublic)]
    public class COption : Script
    {
        /// <summary>
        /// This is static and shared like Script.BIN_EOF; the binary constructor only ever sets it
        /// to true.
        /// </summary>
        public static bool BIN_EOC = false;

        /// <summary>
        /// say and isVisible are set to true only through Initialise, so the parameterless
        /// constructor and COption(false) leave them false.
        /// </summary>
        public string text;
        public bool say;
        public bool isVisible;
        public bool alwaysInvisible;

        /// <summary>
        /// The implicit base Script() call has already created all three lists; Initialise then
        /// replaces Actions with a new empty list and sets the flags.
        /// </summary>
        public COption(string ID)
        {
            id = ID;
            Initialise();
        }

        public COption()
        {
            CreateList();
        }

        public COption(bool initialise)
        {
            if (initialise)
                Initialise();
        }

        private void CreateList()
        {
            Actions = new List<GAction>();
        }

        private void Initialise()
        {
            CreateList();
            say = true;
            isVisible = true;
            alwaysInvisible = false;
        }

        /// <summary>
        /// Create a script object from a BinaryReader stream.
        /// IE, from binary data
        /// </summary>
        /// <param name="br"></param>
        public COption(System.IO.BinaryReader br)
        {
            id = br.ReadString();
            if (id == "BIN_EOC")
            {
                BIN_EOC = true;
                return;
            }
            Actions = GAction.LoadFromBinary(br);
        }

        public override string ToString()
        {
            return "COption: " + id;
        }

        /// <summary>
        /// Builds a label from the ID, the text and the flags. For example, id "1", text "Hi", say
        /// false and isVisible false give "1: 'Hi' (not spoken, invisible)". alwaysInvisible is not
        /// shown.
        /// </summary>
        public string getOptID()
        {
            string sReturn = id + ": ";
            if (String.IsNullOrEmpty(text))
            {
                sReturn += "<text>";
            }
            else
            {
                sReturn += "'" + text + "'";
            }

            string specialProperties = String.Empty;
            if (!say)
            {
                specialProperties += "not spoken, ";
            }
            if (!isVisible)
            {
                specialProperties += "invisible";
            }

            // When only say is false, "not spoken, " becomes "not spoken," after the first Trim,
            // and then "not spoken" after the comma is trimmed.
            specialProperties = specialProperties.Trim();
            specialProperties = specialProperties.Trim(new char[] { ',' });

            if (specialProperties != String.Empty)
            {
                sReturn += " (" + specialProperties + ")";
            }

            return sReturn;
        }

        /// <summary>
        /// For example, room "hall", character "bob", conversation "c1" and option "2" give
        /// "OPTION:hall~bob~c1~2".
        /// </summary>
        public string getOptNodeTag(string roomID, string characterID, string conversationID)
        {
            return "OPTION:" + roomID + "~" + characterID + "~" + conversationID + "~" + id;
        }
    }
}
