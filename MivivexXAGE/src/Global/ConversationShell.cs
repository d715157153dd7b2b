/*
 * Converts conversations to and from serializable shells, storing each conversation's options as
 * ScriptShell entries. CreateConversationShell builds the shells from live conversations.
 * CopyActionsToConversations writes the shells' actions back into the conversations' options. Both
 * methods match items purely by position: conversation i pairs with shell i, and option j pairs
 * with optionlist[j]. Shells must therefore be created from, or kept in, the same order as the
 * conversations they are copied back into.
 */
using System.Xml.Serialization;

namespace Mivivex.XAGE.Global
{
	// XmlSerializer only handles derived types it has been told about. These attributes register
	// every action and item type that may appear under a base-typed member in a shell's graph.
	// Serializing an instance of an unlisted derived type fails.
	[XmlInclude(typeof(ActionPauseUntilTE))]
	[XmlInclude(typeof(ActionDevTemporary))]
	[XmlInclude(typeof(ActionDebug))]
	[XmlInclude(typeof(ActionScriptComment))]
	[XmlInclude(typeof(ActionSectionEnd))]
	[XmlInclude(typeof(ActionWHILE))]
	[XmlInclude(typeof(ActionRunViewAnimation))]
	[XmlInclude(typeof(ActionRunCustomAnimation))]
	[XmlInclude(typeof(ActionStandStill))]
	[XmlInclude(typeof(ActionShakeScreen))]
	[XmlInclude(typeof(ActionStayFacing))]
	[XmlInclude(typeof(ActionStopFacing))]
	[XmlInclude(typeof(ActionSoundPlay))]
	[XmlInclude(typeof(ActionSoundLoad))]
	[XmlInclude(typeof(ActionMusicPlay))]
	[XmlInclude(typeof(ActionMusicStop))]
	[XmlInclude(typeof(ActionMove))]
	[XmlInclude(typeof(ActionReach))]
	[XmlInclude(typeof(ActionResumePreviousScript))]
	[XmlInclude(typeof(ActionCameraChangeBoundary))]
	[XmlInclude(typeof(ActionCameraSnapToFocus))]
	[XmlInclude(typeof(ActionCameraChangeFocus))]
	[XmlInclude(typeof(ActionCameraChangeXY))]
	[XmlInclude(typeof(ActionChangeRoom))]
	[XmlInclude(typeof(ActionChangePlayer))]
	[XmlInclude(typeof(ActionChangeRoomCharacter))]
	[XmlInclude(typeof(ActionWalk))]
	[XmlInclude(typeof(ActionWalkBoxChangeOnEnter))]
	[XmlInclude(typeof(ActionWalkBoxChangeActive))]
	[XmlInclude(typeof(ActionCutSceneStart))]
	[XmlInclude(typeof(ActionCutSceneBreakpoint))]
	[XmlInclude(typeof(ActionCutSceneBreakpointFinal))]
	[XmlInclude(typeof(ActionCutSceneMini))]
	[XmlInclude(typeof(ActionCutSceneEnd))]
	[XmlInclude(typeof(ActionConversationStart))]
	[XmlInclude(typeof(ActionConversationReturn))]
	[XmlInclude(typeof(ActionConversationEnd))]
	[XmlInclude(typeof(ActionConversationChangeOptionStatus))]
	[XmlInclude(typeof(ActionRepeatScript))]
	[XmlInclude(typeof(ActionRunScriptFAF))]
	[XmlInclude(typeof(ActionRunScript))]
	[XmlInclude(typeof(ActionRunOption))]
	[XmlInclude(typeof(ActionSetRoomTexture))]
	[XmlInclude(typeof(ActionTalk))]
	[XmlInclude(typeof(ActionInventoryAdd))]
	[XmlInclude(typeof(ActionInventoryRemove))]
	[XmlInclude(typeof(ActionSetTimer))]
	[XmlInclude(typeof(ActionPause))]
	[XmlInclude(typeof(ActionVariableSet))]
	[XmlInclude(typeof(ActionVariableSetToValue))]
	[XmlInclude(typeof(ActionVariableSetToVariable))]
	[XmlInclude(typeof(ActionVariableChangeByValue))]
	[XmlInclude(typeof(ActionVariableChange))]
	[XmlInclude(typeof(ActionVariableChangeByVariable))]
	[XmlInclude(typeof(ActionFace))]
	[XmlInclude(typeof(ActionFaceDirection))]
	[XmlInclude(typeof(ActionFaceXY))]
	[XmlInclude(typeof(ActionIF))]
	[XmlInclude(typeof(ActionIF_OV))]
	[XmlInclude(typeof(ActionIF_OO))]
	[XmlInclude(typeof(ActionELSE))]
	[XmlInclude(typeof(ActionENDIF))]
	[XmlInclude(typeof(ActionIoSaveGame))]
	[XmlInclude(typeof(ActionIoLoadGame))]
	
	[XmlInclude(typeof(AItem))]
	[XmlInclude(typeof(AItemBasicBool))]
	[XmlInclude(typeof(AItemBasicByte))]
	[XmlInclude(typeof(AItemBasicFloat))]
	[XmlInclude(typeof(AItemBasicInt))]
	[XmlInclude(typeof(AItemBasicRGBA))]
	[XmlInclude(typeof(AItemBasicString))]
	[XmlInclude(typeof(AItemBracketOpen))]
	[XmlInclude(typeof(AItemBracketClose))]
	[XmlInclude(typeof(AItemCondition))]
	[XmlInclude(typeof(AItemExpression))]
	[XmlInclude(typeof(AItemObject))]
	[XmlInclude(typeof(AItemOperator))]
	[XmlInclude(typeof(AItemGUI))]
	[XmlInclude(typeof(AItemGUIControl))]
	[XmlInclude(typeof(AItemList))]
	[XmlInclude(typeof(AItemRoom))]
	[XmlInclude(typeof(AItemAction))]
	[XmlInclude(typeof(AItemConversation))]
	[XmlInclude(typeof(AItemConversationOption))]
	[XmlInclude(typeof(AItemScript))]
	[XmlInclude(typeof(AItemScriptCall))]
	[XmlInclude(typeof(AItemVarRef))]
	[XmlInclude(typeof(AItemVariable))]
	[XmlInclude(typeof(AItemVariablePos))]
	[XmlInclude(typeof(AItemWalkBox))]
	[XmlInclude(typeof(AItemXY))]

	[XmlInclude(typeof(VariableList))]

	public class ConversationShell
	{
		// Holds one ScriptShell per conversation option, in the same order as the conversation's
		// COptions. CopyActionsToConversations relies on this index match.
		public ScriptShell[] optionlist;
		public string id;		
		
		// XmlSerializer needs a public parameterless constructor to create instances while
		// deserializing.
		public ConversationShell(){}

		public ConversationShell(string ID)
		{
			id = ID;
		}

		// Produces an array the same length as the input, with shell i built from conversation i.
		// For example, 3 conversations yield shells[0..2]. An empty input gives an empty array.
		public static ConversationShell[] CreateConversationShell(Conversation[] inConversations)
		{
			ConversationShell[] outShells = new ConversationShell[inConversations.Length];
			// A manual index is kept alongside foreach so that each shell lands at the same
			// position as its source conversation.
			int i = 0;
			foreach (Conversation tempCon in inConversations)
			{
				outShells[i] = new ConversationShell(tempCon.id);
				outShells[i].optionlist = ScriptShell.CopyConversationOptionsToScriptShells(tempCon.COptions);
				i++;
			}
			return outShells;
		}


		// Reverses CreateConversationShell's mapping by position. shellCons needs at least as many
		// entries as conversations, and each optionlist needs at least as many entries as that
		// conversation's COptions, or indexing throws. Any extra shells or option entries are
		// ignored.
		public static void CopyActionsToConversations(Conversation[] conversations, ConversationShell[] shellCons)
		{
			int i = 0;

			foreach (Conversation tempConversation in conversations)
			{
				ConversationShell tempShellCon = shellCons[i];
				int j = 0;
				foreach (COption tempCOption in tempConversation.COptions)
				{
					// The option receives the shell's Actions by assignment, replacing whatever
					// Actions it held before.
					tempCOption.Actions = tempShellCon.optionlist[j].Actions;
					j++;
				}
				// The shell index advances only after all of a conversation's options have been
				// copied, so conversation i stays paired with shell i.
				i++;
			}
		}
	}
}
