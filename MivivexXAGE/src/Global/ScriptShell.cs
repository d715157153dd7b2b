/*
 * Wraps game scripts and conversation options as ScriptShell objects, each an id plus a list of
 * GAction, so the shell can show and edit script ids. The XmlInclude attributes let XmlSerializer
 * read and write the many derived action and item types that can sit in the Actions list. Actions
 * is marked ProtoIgnore, so protobuf serialization carries only the id while XML carries both. The
 * static helpers move actions between Script or COption arrays and ScriptShell arrays by position.
 * CreateScriptShells builds shells from scripts, and CopyActionsToAllScripts writes their actions
 * back, matching the arrays index for index.
 */
#region Using directives

using System.Collections.Generic;

#endregion

namespace Mivivex.XAGE.Global
{
	/// <summary>
	/// - A version of Script that is used when XAGE-Shell is launched
	/// - This version lets you see and edit script IDs.
	/// </summary>
	[ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllPublic)]
	[System.Xml.Serialization.XmlInclude(typeof(ActionCutSceneBreakpointFinal))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionCutSceneBreakpoint))]
	[System.Xml.Serialization.XmlInclude(typeof(AItemBasicString))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionCutSceneEnd))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionConversationReturn))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionConversationEnd))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionSoundLoad))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionConversationStart))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionConversationChangeOptionStatus))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionCutSceneMini))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionFace))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionENDIF))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionFaceDirection))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionIF))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionFaceXY))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionCutSceneStart))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionStandStill))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionDebug))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionELSE))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionDevTemporary))]
	[System.Xml.Serialization.XmlInclude(typeof(AItemCondition))]
	[System.Xml.Serialization.XmlInclude(typeof(AItemList))]
	[System.Xml.Serialization.XmlInclude(typeof(VariableList))]
	[System.Xml.Serialization.XmlInclude(typeof(AItemOperator))]
	[System.Xml.Serialization.XmlInclude(typeof(AItemBracketOpen))]
	[System.Xml.Serialization.XmlInclude(typeof(AItemBracketClose))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionScriptComment))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionWalk))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionSectionEnd))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionSetRoomTexture))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionSetTimer))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionCameraSnapToFocus))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionCameraChangeFocus))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionChangePlayer))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionChangeRoomCharacter))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionChangeRoom))]
	[System.Xml.Serialization.XmlInclude(typeof(AItemXY))]
	[System.Xml.Serialization.XmlInclude(typeof(AItemExpression))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionShakeScreen))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionCameraChangeXY))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionCameraChangeBoundary))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionIF_OO))]
	[System.Xml.Serialization.XmlInclude(typeof(AItem))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionWHILE))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionWalkBoxChangeOnEnter))]
	[System.Xml.Serialization.XmlInclude(typeof(AItemBasicByte))]
	[System.Xml.Serialization.XmlInclude(typeof(AItemBasicBool))]
	[System.Xml.Serialization.XmlInclude(typeof(AItemAction))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionVariableSetToVariable))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionRunOption))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionRunScriptFAF))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionWalkBoxChangeActive))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionVariableChangeByVariable))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionVariableChangeByValue))]
	[System.Xml.Serialization.XmlInclude(typeof(AItemBasicFloat))]
	[System.Xml.Serialization.XmlInclude(typeof(AItemGUI))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionSoundPlay))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionStayFacing))]
	[System.Xml.Serialization.XmlInclude(typeof(AItemObject))]
	[System.Xml.Serialization.XmlInclude(typeof(AItemConversationOption))]
	[System.Xml.Serialization.XmlInclude(typeof(AItemConversation))]
	[System.Xml.Serialization.XmlInclude(typeof(AItemScript))]
	[System.Xml.Serialization.XmlInclude(typeof(AItemScriptCall))]
	[System.Xml.Serialization.XmlInclude(typeof(AItemBasicInt))]
	[System.Xml.Serialization.XmlInclude(typeof(AItemBasicRGBA))]
	[System.Xml.Serialization.XmlInclude(typeof(AItemGUIControl))]
	[System.Xml.Serialization.XmlInclude(typeof(AItemRoom))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionMove))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionInventoryRemove))]
	[System.Xml.Serialization.XmlInclude(typeof(AItemVarRef))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionVariableSet))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionTalk))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionMusicPlay))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionIF_OV))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionStopFacing))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionInventoryAdd))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionIoSaveGame))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionIoLoadGame))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionVariableChange))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionVariableSetToValue))]
	[System.Xml.Serialization.XmlInclude(typeof(AItemVariable))]
	[System.Xml.Serialization.XmlInclude(typeof(AItemVariablePos))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionRunScript))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionRunViewAnimation))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionRunCustomAnimation))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionPauseUntilTE))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionPause))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionMusicStop))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionResumePreviousScript))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionRepeatScript))]
	[System.Xml.Serialization.XmlInclude(typeof(ActionReach))]
	[System.Xml.Serialization.XmlInclude(typeof(AItemWalkBox))]
	public class ScriptShell
	{
		// Written as the XML attribute "id" rather than a child element; it is null when the
		// parameterless constructor is used.
		[System.Xml.Serialization.XmlAttribute("id")]
		public string id;
		/// <summary>
		/// List of actions to perform.
		/// </summary>
		[System.Xml.Serialization.XmlElement("Action")]
		[ProtoBuf.ProtoIgnore]
		public List<GAction> Actions;

		// Stores ID as given, null included, and starts with an empty action list so callers can
		// add actions at once.
		public ScriptShell(string ID)
		{
			id = ID;
			Actions = new List<GAction>();
		}

		// XmlSerializer needs a parameterless constructor; Actions is still created so it is never
		// null after construction, though deserialization or the static helpers may replace it.
		public ScriptShell()
		{
			Actions = new List<GAction>();
		}

		public override string ToString()
		{
			// A null id still works here, because string concatenation treats null as empty,
			// giving "ScriptShell: ".
			return "ScriptShell: " + id;
		}

		/// <summary>
		/// Used in Engine when each time a script is run. This basically adds the actions to the (empty) scriptStandard
		/// </summary>
		public static void CopyActionsToAllScripts(Script[] inScripts, ScriptShell[] shellScripts)
		{
			// The counter pairs each script with the shell at the same position; the arrays must
			// be built in the same order, as CreateScriptShells does.
			int i = 0;
			foreach (Script script in inScripts)
			{
				// If shellScripts is shorter than inScripts this throws IndexOutOfRangeException,
				// and a null script throws NullReferenceException. Extra shells past the end of
				// inScripts are ignored. For three scripts and three shells, script 0 gets shell
				// 0's list, script 1 gets shell 1's, and so on.
				script.Actions = shellScripts[i].Actions;
				i++;
			}
		}

		/// <summary>
		/// Shell version - creates a new ScriptShell and copies the actions to it
		/// </summary>
		public static ScriptShell[] CreateScriptShells(Script[] inScripts)
		{
			// The result has exactly one slot per script, so an empty input gives an empty array
			// and a null input throws.
			ScriptShell[] result = new ScriptShell[inScripts.Length];

			int i = 0;
			foreach (Script script in inScripts)
			{
				// The shell takes the script's id unchanged; for scripts with ids "A" and "B" the
				// result holds shells "A" and "B" in that order.
				result[i] = new ScriptShell(script.id);
				// The reference returned by script.Actions is stored as is, with no
				// element-by-element copy made here.
				result[i].Actions = script.Actions;
				i++;
			}
			// Every slot is filled, since the loop visits each script once and advances i after
			// each one.
			return result;
		}

		/// <summary>
		/// Shell version - creates a new ScriptShell and copies the actions to it
		/// </summary>
		public static ScriptShell[] CopyConversationOptionsToScriptShells(COption[] options)
		{
			// Same positional pattern as CreateScriptShells, applied to conversation options; each
			// shell keeps the option's id and the same list reference it returns.
			ScriptShell[] result = new ScriptShell[options.Length];
			
			int i = 0;
			foreach (COption option in options)
			{
				result[i] = new ScriptShell(option.id);
				// No per-action copy happens here either, so the shell's Actions field holds
				// whatever reference option.Actions returns.
				result[i].Actions = option.Actions;
				i++;
			}

			return result;
		}
	}
}
