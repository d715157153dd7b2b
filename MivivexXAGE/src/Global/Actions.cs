/*
 * Defines the script actions and their binary form. GAction holds the action-name constants and a
 * type string. Its static LoadFromBinary reads records into a list until it reaches an end code.
 * Each subclass adds its own AItem fields, a display text from getID, a WriteToBinary and a
 * constructor that takes a BinaryReader. A record is an Int32 code (BIC), then the fields, then
 * the type string. The reading constructor must read them in exactly the order WriteToBinary wrote
 * them. Writing also replaces null fields with new default items, so an action has no null fields
 * after it has been written.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Content;

namespace Mivivex.XAGE.Global
{
	/// <summary>
	/// Base of every action. type names the action kind: the parameterless subclass constructors
	/// pass their matching a* constant, and the reading constructors overwrite it with the stored
	/// string. Subclasses override getID for the text shown to users and WriteToBinary for their
	/// record.
	/// </summary>
	public class GAction
	{
		/// <summary>
		/// LoadFromBinary treats this code as the end of a list. It sits in the same switch as the
		/// subclass BIC values (500 and up here), and C# forbids duplicate case constants, so it
		/// cannot equal any of them.
		/// </summary>
		public const int BIC_ExitCollection = 99999;
		public const string BIC_ExitCollectionStr = "BIN_EOC";
		
		/// <summary>
		/// The default type of a bare GAction. GetAsAgsCode in ActionConversationChangeOptionStatus
		/// also uses it as the option-state word when the change type is not recognised.
		/// </summary>
		public const string aUnknown                            = "UNKNOWN";
		
		public const string aTalk                               = "TALK";
		
		public const string aWalk                               = "WALK";
		public const string aMove                               = "MOVE";
		public const string aStandStill                         = "STANDSTILL";
		public const string aPause                              = "PAUSE";
		public const string aPauseUntilTimerExpired             = "PAUSETE";

		public const string aFace                               = "FACE";
		public const string aStayFacing                         = "STAYFACING";
		public const string aFaceDirection                      = "FACEDIRECTION";
		public const string aFaceXY                             = "FACEXY";
		public const string aReach                              = "REACH"; // Reach means facing and walking -- to an x,y or Item

		public const string aVariableSet                        = "VARSET";
		public const string aVariableChange                     = "VARCHANGE";
		public const string aVariableSetToValue                 = "VARIABLESETTOVALUE";
		public const string aVariableChangeByValue              = "VARIABLECHANGEBYVALUE";
		public const string aVariableSetToVariable              = "VARIABLESETTOVARIABLE";
		public const string aVariableChangeByVariable           = "VARIABLECHANGEBYVARIABLE";
		
		public const string aConversationStart                  = "CONVERSATIONSTART";
		public const string aConversationEnd                    = "CONVERSATIONEND";
		public const string aConversationReturn                 = "CONVERSATIONRETURN";
		public const string aConversationChangeOptionStatus     = "CONVERSATIONCHANGEOPTIONSTATUS";
		
		public const string aChangeRoom                         = "CHANGEROOM";
		public const string aChangeRoomCharacter                = "CHANGEROOMCHARACTER";
		public const string aChangePlayer                       = "CHANGEPLAYER";
		
		public const string aStopFacing                         = "STOPFACING";
		
		public const string aRunScript                          = "RUNSCRIPT";
		public const string aRunScriptFAF                       = "RUNSCRIPTFAF";
		public const string aRunOption                          = "RUNOPTION";
		public const string aRepeatScript                       = "REPEATSCRIPT";
		public const string aResumePreviousScript               = "RESUMEPREVIOUSSCRIPT";

		public const string aSoundLoad                          = "SOUNDLOAD";
		public const string aSoundPlay                          = "SOUNDPLAY";
		public const string aMusicPlay                          = "MUSICPLAY";
		public const string aMusicStop                          = "MUSICSTOP";
		
		public const string aRunCustomAnimation                 = "RUNCUSTOMANIMATION";
		public const string aRunViewAnimation                   = "RUNVIEWANIMATION";
		
		public const string aInventoryAdd                       = "INVENTORYADD";
		public const string aInventoryRemove                    = "INVENTORYREMOVE";

		public const string aCameraChangeFocus                  = "CAMERAFOCUS";
		public const string aCameraChangeXY                     = "CAMERAXY";
		public const string aCameraChangeBoundary               = "CAMERABOUNDARY";
		public const string aCameraSnapToFocus                  = "CAMERASNAPTO";

		public const string aCutSceneStart                      = "CUTSCENESTART";
		public const string aCutSceneMini                       = "CUTSCENEMINI";
		public const string aCutSceneBreakpoint                 = "CUTSCENEBREAKPOINT";
		public const string aCutSceneBreakpointFinal            = "CUTSCENEBREAKPOINTLAST";
		public const string aCutSceneEnd                        = "CUTSCENEEND";

		public const string aDebug                              = "DEBUG";
		public const string aScriptComment                      = "SCRIPTCOMMENT";
		
		public const string aSectionEnd                         = "SECTIONEND";
		
		public const string aSetTimer                           = "SETTIMER";

		public const string aSetRoomTexture                     = "SETROOMBACKGROUND";
		public const string aShakeScreen                        = "SHAKESCREEN";
		
		public const string aIoSaveGame                         = "SAVEGAME";
		public const string aIoLoadGame                         = "LOADGAME";
		
		public const string aCondition                          = "CONDITION";
		public const string aIF                                 = "IF";
		public const string aIF_OV                              = "IF_OV";
		public const string aIF_OO                              = "IF_OO";
		public const string aELSE                               = "ELSE";
		public const string aENDIF                              = "ENDIF";
		
		public const string aWHILE                              = "WHILE";
		public const string aENDWHILE                           = "ENDWHILE";

		public const string aWalkBoxChangeActive                = "WALKBOXCHANGEACTIVE";
		public const string aWalkBoxChangeOnEnter               = "WALKBOXCHANGEONENTER";

		public const string aDevTemporary                       = "DEVTEMPORARY";

		/// <summary>
		/// With XmlSerializer this field is written as an XML attribute named "type" instead of a
		/// child element.
		/// </summary>
		[XmlAttribute("type")]
		public string type;
		/// <summary>
		/// None of the WriteToBinary overrides below writes this flag. An action rebuilt by
		/// LoadFromBinary therefore always has disabled set to false.
		/// </summary>
		public bool disabled;

		private static string marker = "--";

		/// <summary>
		/// Used by the parameterless subclass constructors, so that a new action carries its kind
		/// string.
		/// </summary>
		public GAction(string Type)
		{
			 type = Type;
		}
		/// <summary>
		/// C# runs this constructor implicitly before every subclass reading constructor. type is
		/// briefly aUnknown and is then replaced by the string read from the stream.
		/// </summary>
		public GAction()
		{
			type = aUnknown;
		}

		/// <summary>
		/// Base text for kinds that do not override it. ToString returns this property, so lists
		/// and debug views show the same text.
		/// </summary>
		virtual public string getID
		{
			get
			{
				string unknown = "<unknown action>";
				return unknown; 
			}
		} // virtual getID
		/// <summary>
		/// Joins the parts with '~' after an "ACTION:" prefix. For example, room "r1", script "s2"
		/// and index 3 give "ACTION:r1~s2~3".
		/// </summary>
		public string getNodeTag(string roomID, string scriptID, int actionIndex)
		{
			return "ACTION:" + roomID + "~" + scriptID + "~" + actionIndex;
		}
		/// <summary>
		/// Same scheme as getNodeTag with the extra character, conversation and option parts. For
		/// example, ("r1", "c", "d", "o", 0) gives "ACTION:r1~c~d~o~0".
		/// </summary>
		public string getOptNodeTag(string roomID, string characterID, string conversationID, string optionID, int actionIndex)
		{
			return "ACTION:" + roomID + "~" + characterID + "~" + conversationID + "~" + optionID + "~" + actionIndex;
		}
			
		public override String ToString()
		{
			return this.getID;
		}
		
		/// <summary>
		/// Subclasses write their BIC first, then their fields, then type, in the order their
		/// reading constructor reads them back. The base writes nothing.
		/// </summary>
		virtual public void WriteToBinary(BinaryWriter bw)
		{
		}
		/// <summary>
		/// Reads records one after another. Each record starts with an Int32 code, which picks the
		/// reading constructor that consumes the rest of that record. An empty list comes back when
		/// the first code read is BIC_ExitCollection.
		/// </summary>
		static public List<GAction> LoadFromBinary(BinaryReader br)
		{
			List<GAction> actionList = new List<GAction>();
			
			bool exit_collection = false;
			while (exit_collection == false)
			{
				// The stream must be positioned at the start of a record. A short stream makes
				// ReadInt32 throw EndOfStreamException.
				int bic = br.ReadInt32();
				switch (bic)
				{
					// Each case relies on the class's reading constructor, which reads exactly as
					// many bytes as its WriteToBinary wrote. Reading too few or too many would
					// shift every later code in the list.
					case ActionCameraChangeBoundary.BIC: actionList.Add(new ActionCameraChangeBoundary(br)); break;
					case ActionCameraChangeFocus.BIC: actionList.Add(new ActionCameraChangeFocus(br)); break;
					case ActionCameraChangeXY.BIC: actionList.Add(new ActionCameraChangeXY(br)); break;
					case ActionCameraSnapToFocus.BIC: actionList.Add(new ActionCameraSnapToFocus(br)); break;
					case ActionChangePlayer.BIC: actionList.Add(new ActionChangePlayer(br)); break;
					case ActionChangeRoom.BIC: actionList.Add(new ActionChangeRoom(br)); break;
					case ActionChangeRoomCharacter.BIC: actionList.Add(new ActionChangeRoomCharacter(br)); break;
					case ActionConversationChangeOptionStatus.BIC: actionList.Add(new ActionConversationChangeOptionStatus(br)); break;
					case ActionConversationEnd.BIC: actionList.Add(new ActionConversationEnd(br)); break;
					case ActionConversationReturn.BIC: actionList.Add(new ActionConversationReturn(br)); break;
					case ActionConversationStart.BIC: actionList.Add(new ActionConversationStart(br)); break;
					case ActionCutSceneBreakpoint.BIC: actionList.Add(new ActionCutSceneBreakpoint(br)); break;
					case ActionCutSceneBreakpointFinal.BIC: actionList.Add(new ActionCutSceneBreakpointFinal(br)); break;
					case ActionCutSceneEnd.BIC: actionList.Add(new ActionCutSceneEnd(br)); break;
					case ActionCutSceneMini.BIC: actionList.Add(new ActionCutSceneMini(br)); break;
					case ActionCutSceneStart.BIC: actionList.Add(new ActionCutSceneStart(br)); break;
					case ActionDebug.BIC: actionList.Add(new ActionDebug(br)); break;
					case ActionDevTemporary.BIC: actionList.Add(new ActionDevTemporary(br)); break;
					case ActionELSE.BIC: actionList.Add(new ActionELSE(br)); break;
					case ActionENDIF.BIC: actionList.Add(new ActionENDIF(br)); break;
					case ActionENDWHILE.BIC: actionList.Add(new ActionENDWHILE(br)); break;
					case ActionFace.BIC: actionList.Add(new ActionFace(br)); break;
					case ActionFaceDirection.BIC: actionList.Add(new ActionFaceDirection(br)); break;
					case ActionFaceXY.BIC: actionList.Add(new ActionFaceXY(br)); break;
					case ActionIF.BIC: actionList.Add(new ActionIF(br)); break;
					case ActionIF_OO.BIC: actionList.Add(new ActionIF_OO(br)); break;
					case ActionIF_OV.BIC: actionList.Add(new ActionIF_OV(br)); break;
					case ActionInventoryAdd.BIC: actionList.Add(new ActionInventoryAdd(br)); break;
					case ActionInventoryRemove.BIC: actionList.Add(new ActionInventoryRemove(br)); break;
					case ActionIoLoadGame.BIC: actionList.Add(new ActionIoLoadGame(br)); break;
					case ActionIoSaveGame.BIC: actionList.Add(new ActionIoSaveGame(br)); break;
					case ActionMove.BIC: actionList.Add(new ActionMove(br)); break;
					case ActionMusicPlay.BIC: actionList.Add(new ActionMusicPlay(br)); break;
					case ActionMusicStop.BIC: actionList.Add(new ActionMusicStop(br)); break;
					case ActionPause.BIC: actionList.Add(new ActionPause(br)); break;
					case ActionPauseUntilTE.BIC: actionList.Add(new ActionPauseUntilTE(br)); break;
					case ActionReach.BIC: actionList.Add(new ActionReach(br)); break;
					case ActionRepeatScript.BIC: actionList.Add(new ActionRepeatScript(br)); break;
					case ActionResumePreviousScript.BIC: actionList.Add(new ActionResumePreviousScript(br)); break;
					case ActionRunCustomAnimation.BIC: actionList.Add(new ActionRunCustomAnimation(br)); break;
					case ActionRunOption.BIC: actionList.Add(new ActionRunOption(br)); break;
					case ActionRunScript.BIC: actionList.Add(new ActionRunScript(br)); break;
					case ActionRunScriptFAF.BIC: actionList.Add(new ActionRunScriptFAF(br)); break;
					case ActionRunViewAnimation.BIC: actionList.Add(new ActionRunViewAnimation(br)); break;
					case ActionScriptComment.BIC: actionList.Add(new ActionScriptComment(br)); break;
					case ActionSectionEnd.BIC: actionList.Add(new ActionSectionEnd(br)); break;
					case ActionSetTimer.BIC: actionList.Add(new ActionSetTimer(br)); break;
					case ActionSetRoomTexture.BIC: actionList.Add(new ActionSetRoomTexture(br)); break;
					case ActionShakeScreen.BIC: actionList.Add(new ActionShakeScreen(br)); break;
					case ActionSoundLoad.BIC: actionList.Add(new ActionSoundLoad(br)); break;
					case ActionSoundPlay.BIC: actionList.Add(new ActionSoundPlay(br)); break;
					case ActionStandStill.BIC: actionList.Add(new ActionStandStill(br)); break;
					case ActionStayFacing.BIC: actionList.Add(new ActionStayFacing(br)); break;
					case ActionStopFacing.BIC: actionList.Add(new ActionStopFacing(br)); break;
					case ActionTalk.BIC: actionList.Add(new ActionTalk(br)); break;
					case ActionVariableChange.BIC: actionList.Add(new ActionVariableChange(br)); break;
					case ActionVariableChangeByValue.BIC: actionList.Add(new ActionVariableChangeByValue(br)); break;
					case ActionVariableChangeByVariable.BIC: actionList.Add(new ActionVariableChangeByVariable(br)); break;
					case ActionVariableSet.BIC: actionList.Add(new ActionVariableSet(br)); break;
					case ActionVariableSetToValue.BIC: actionList.Add(new ActionVariableSetToValue(br)); break;
					case ActionVariableSetToVariable.BIC: actionList.Add(new ActionVariableSetToVariable(br)); break;
					case ActionWalk.BIC: actionList.Add(new ActionWalk(br)); break;
					case ActionWalkBoxChangeActive.BIC: actionList.Add(new ActionWalkBoxChangeActive(br)); break;
					case ActionWalkBoxChangeOnEnter.BIC: actionList.Add(new ActionWalkBoxChangeOnEnter(br)); break;
					case ActionWHILE.BIC: actionList.Add(new ActionWHILE(br)); break;
					
					
					// Ends the loop without adding an action. The reader is left just past this
					// code, ready for whatever follows the list.
					case BIC_ExitCollection: exit_collection = true; break;
					// An unrecognised code prints a console message and stops reading. The caller
					// gets only the actions read so far, and the reader is positioned right after
					// the unknown code.
					default:
						Console.Write("ACTION.CS - LoadFromBinary WTF is " + bic);
						int cnt = actionList.Count;
						String str = cnt > 0 ? actionList[cnt - 1].type : null;
						exit_collection = true;
						break;
				}
				if (exit_collection == true)
					break;
			}
			return actionList;
		}
	} // GAction
	
	
	/// <summary>
	/// Record layout: BIC 500, boundary as a string item, value as a float item, then type.
	/// </summary>
	public class ActionCameraChangeBoundary : GAction
	{
		public const int BIC = 500;
		
		public AItemBasicString boundary;
		public AItemBasicFloat value;
		
		

		public ActionCameraChangeBoundary() : base(GAction.aCameraChangeBoundary)
		{
			
		}
		
		/// <summary>
		/// Missing parts show placeholders. For example, boundary "LEFT" with value 120 gives
		/// "Camera's LEFT boundary changes to 120", and with value null gives "Camera's LEFT
		/// boundary changes to ?".
		/// </summary>
		override public string getID
		{
			get 
			{
				string id;
				string bStr = "<boundary>";
				if (this.boundary != null)
					bStr = this.boundary.str;
				string vStr = "?";
				if (this.value != null)
					vStr = this.value.fVal.ToString();
				id = "Camera's " + bStr + " boundary changes to " + vStr;
				
				return id;
			}
		}  // virtual getID
		
		/// <summary>
		/// The casts throw InvalidCastException if CreateFromBinary returns an item of another
		/// class. Reading order must stay boundary, value, type.
		/// </summary>
		public ActionCameraChangeBoundary(BinaryReader br)
		{
			this.boundary = (AItemBasicString)AItem.CreateFromBinary(br);
			this.value    = (AItemBasicFloat) AItem.CreateFromBinary(br);
			this.type = br.ReadString();
		}
		/// <summary>
		/// Null fields are replaced by new default items before writing. This keeps the field count
		/// fixed for the reader, and it also changes this object.
		/// </summary>
		public override void WriteToBinary(BinaryWriter bw)
		{
			bw.Write(ActionCameraChangeBoundary.BIC);
			if (this.boundary == null)
				this.boundary = new AItemBasicString();
			this.boundary.WriteToBinary(bw);
			if (this.value == null)
				this.value = new AItemBasicFloat();
			this.value.WriteToBinary(bw);
				
			if (this.type == null)
				this.type = string.Empty;
			bw.Write(this.type);
		}
	} // ActionCameraChangeBoundary
	/// <summary>
	/// Record layout: BIC 501, the target object item, then type.
	/// </summary>
	public class ActionCameraChangeFocus : GAction
	{
		public const int BIC = 501;
		
		public AItemObject target;
		

		public ActionCameraChangeFocus() : base(GAction.aCameraChangeFocus)
		{
			
		}

		/// <summary>
		/// Shows the target's objectID, or "&lt;character&gt;" when there is no target.
		/// </summary>
		override public string getID
		{
			get 
			{
				string id;
				string targetstr = "<character>";
				if (this.target != null)
					targetstr = this.target.objectID;
				id = "Camera focuses on " + targetstr;
				
				return id;
			}
		}  // virtual getID
		
		/// <summary>
		/// Reads the target object item, then the type string.
		/// </summary>
		public ActionCameraChangeFocus(BinaryReader br)
		{
			this.target = (AItemObject)AItem.CreateFromBinary(br);
			this.type = br.ReadString();
		}
		/// <summary>
		/// A null target is replaced by an empty AItemObject, so a record is always written.
		/// </summary>
		public override void WriteToBinary(BinaryWriter bw)
		{
			bw.Write(ActionCameraChangeFocus.BIC);
			if (this.target == null)
				this.target = new AItemObject();
			this.target.WriteToBinary(bw);
			
			if (this.type == null)
				this.type = string.Empty;
			bw.Write(this.type);
		}
	} // ActionCameraChangeFocus
	/// <summary>
	/// Record layout: BIC 502, toX and toY as generic items, position as a string item, then type.
	/// toX and toY are plain AItem, so any item kind CreateFromBinary returns is accepted.
	/// </summary>
	public class ActionCameraChangeXY : GAction
	{
		public const int BIC = 502;
		
		public AItem toX;
		public AItem toY;
		public AItemBasicString position;
		

		public ActionCameraChangeXY() : base(GAction.aCameraChangeXY)
		{
			
		}

		/// <summary>
		/// Uses the items' own ToString for the coordinates and lower-cases the position. For
		/// example, position "CENTER" gives "Camera focuses on &lt;x&gt;, &lt;y&gt; (center)", and
		/// "?" is shown for a missing coordinate.
		/// </summary>
		override public string getID
		{
			get 
			{
				string id;
				string txStr = "?";
				if (this.toX != null)
					txStr = this.toX.ToString();
				string tyStr = "?";
				if (this.toY != null)
					tyStr = this.toY.ToString();
				string posStr = "<position>";
				if (this.position != null)
					posStr = this.position.str;
				
				id = "Camera focuses on " + txStr + ", " + tyStr + " (" + posStr.ToLower() + ")";
				
				return id;
			}
		}  // virtual getID
		
		/// <summary>
		/// The position cast comes last. The order here must match the writer.
		/// </summary>
		public ActionCameraChangeXY(BinaryReader br)
		{
			this.toX      = AItem.CreateFromBinary(br);
			this.toY      = AItem.CreateFromBinary(br);
			this.position = (AItemBasicString) AItem.CreateFromBinary(br);
			this.type = br.ReadString();
		}
		/// <summary>
		/// Null coordinates become bare AItem instances and a null position becomes an empty string
		/// item before writing.
		/// </summary>
		public override void WriteToBinary(BinaryWriter bw)
		{
			bw.Write(ActionCameraChangeXY.BIC);
			if (this.toX == null)
				this.toX = new AItem();
			this.toX.WriteToBinary(bw);
			if (this.toY == null)
				this.toY = new AItem();
			this.toY.WriteToBinary(bw);
			if (this.position == null)
				this.position = new AItemBasicString();
			this.position.WriteToBinary(bw);
				
			if (this.type == null)
				this.type = string.Empty;
			bw.Write(this.type);
		}
	} // ActionCameraChangeXY
	/// <summary>
	/// No fields: the record is only BIC 503 and type.
	/// </summary>
	public class ActionCameraSnapToFocus : GAction
	{
		public const int BIC = 503;
		
		public ActionCameraSnapToFocus() : base(GAction.aCameraSnapToFocus)
		{
			
		}

		/// <summary>
		/// Fixed text. The action carries no data to show.
		/// </summary>
		override public string getID
		{
			get 
			{
				string id;
				id = "Camera snaps to current focus";
				
				return id;
			}
		}  // virtual getID
		
		/// <summary>
		/// Only the type string follows the code.
		/// </summary>
		public ActionCameraSnapToFocus(BinaryReader br)
		{
			this.type = br.ReadString();
		}
		public override void WriteToBinary(BinaryWriter bw)
		{
			bw.Write(ActionCameraSnapToFocus.BIC);
			if (this.type == null)
				this.type = string.Empty;
			bw.Write(this.type);
		}
	} // ActionCameraSnapToFocus
	/// <summary>
	/// Record layout: BIC 504, the new player object item, then type.
	/// </summary>
	public class ActionChangePlayer : GAction
	{
		public const int BIC = 504;
		
		public AItemObject newPlayer;
		

		public ActionChangePlayer() : base(GAction.aChangePlayer)
		{
			
		}
		
		/// <summary>
		/// For example, newPlayer.objectID "hero" gives "Change player to hero".
		/// </summary>
		override public string getID
		{
			get 
			{
				string id;
				string idStr = "<character>";
				if (this.newPlayer != null)
					idStr = this.newPlayer.objectID;
				id = "Change player to " + idStr;
				
				return id;
			}
		} // virtual getID
		
		/// <summary>
		/// Reads the object item, then type.
		/// </summary>
		public ActionChangePlayer(BinaryReader br)
		{
			this.newPlayer = (AItemObject)AItem.CreateFromBinary(br);
			this.type = br.ReadString();
		}
		public override void WriteToBinary(BinaryWriter bw)
		{
			bw.Write(ActionChangePlayer.BIC);
			if (this.newPlayer == null)
				this.newPlayer = new AItemObject();
			this.newPlayer.WriteToBinary(bw);
				
			if (this.type == null)
				this.type = string.Empty;
			bw.Write(this.type);
		}
	} // ActionChangePlayer
	/// <summary>
	/// Record layout: BIC 505, the room item, then type.
	/// </summary>
	public class ActionChangeRoom : GAction
	{
		public const int BIC = 505;
		
		public AItemRoom room;
		

		public ActionChangeRoom() : base(GAction.aChangeRoom)
		{
			
		}
		
		/// <summary>
		/// Shows the room's roomID, or "&lt;room&gt;" when the room is null.
		/// </summary>
		override public string getID
		{
			get 
			{
				string id;
				string rStr = "<room>";
				if (this.room != null)
					rStr = this.room.roomID;
				id = "Change location to " + rStr;
				
				return id;
			}
		} // virtual getID
		
		/// <summary>
		/// The cast requires CreateFromBinary to return an AItemRoom here.
		/// </summary>
		public ActionChangeRoom(BinaryReader br)
		{
			this.room = (AItemRoom)AItem.CreateFromBinary(br);
			this.type = br.ReadString();
		}
		public override void WriteToBinary(BinaryWriter bw)
		{
			bw.Write(ActionChangeRoom.BIC);
			if (this.room == null)
				this.room = new AItemRoom();
			this.room.WriteToBinary(bw);
				
			if (this.type == null)
				this.type = string.Empty;
			bw.Write(this.type);
		}
	} // ActionChangeRoom
	/// <summary>
	/// Record layout: BIC 506, character, toRoom, useNewXY, x, y, then type. x and y are always
	/// written, even when useNewXY is false.
	/// </summary>
	public class ActionChangeRoomCharacter : GAction
	{
		public const int BIC = 506;
		
		public AItemObject character;
		public AItemRoom toRoom;
		public AItemBasicBool useNewXY; // if set to false, moves character to the same XY where it was in the original room
		/// <summary>
		/// Optional lets XNA content loading accept data without x and y. The binary record still
		/// always holds both.
		/// </summary>
		[ContentSerializer(Optional=true)]
		public AItem x;
		[ContentSerializer(Optional=true)]
		public AItem y;

		public ActionChangeRoomCharacter() : base(GAction.aChangeRoomCharacter)
		{
		}
		
		/// <summary>
		/// The position suffix is added only when useNewXY, x and y are all present and useNewXY is
		/// true. For example, "Change bob's location to hall (pos. 10, 20)" versus just "Change
		/// bob's location to hall".
		/// </summary>
		override public string getID
		{
			get 
			{
				string id;
				string cStr = "<character>";
				if (this.character != null)
					cStr = this.character.objectID;
				string rStr = "<room>";
				if (this.toRoom != null)
					rStr = this.toRoom.roomID;
				id = "Change " + cStr + "'s location to " + rStr;
				
				if ((this.useNewXY != null) && (this.x != null) && (this.y != null))
					if (this.useNewXY.bVal)
						id += " (pos. " + this.x.ToString() + ", " + this.y.ToString() + ")";
				
				return id;
			}
		} // virtual getID
		
		/// <summary>
		/// Five items are read in writer order before type, so a record written without x or y
		/// could not be read here.
		/// </summary>
		public ActionChangeRoomCharacter(BinaryReader br)
		{
			this.character = (AItemObject)AItem.CreateFromBinary(br);
			this.toRoom = (AItemRoom)AItem.CreateFromBinary(br);
			this.useNewXY = (AItemBasicBool) AItem.CreateFromBinary(br);
			this.x = AItem.CreateFromBinary(br);
			this.y = AItem.CreateFromBinary(br);
			this.type = br.ReadString();
		}
		public override void WriteToBinary(BinaryWriter bw)
		{
			bw.Write(ActionChangeRoomCharacter.BIC);
			if (this.character == null)
				this.character = new AItemObject();
			this.character.WriteToBinary(bw);
			if (this.toRoom == null)
				this.toRoom = new AItemRoom();
			this.toRoom.WriteToBinary(bw);
			if (this.useNewXY == null)
				this.useNewXY = new AItemBasicBool();
			this.useNewXY.WriteToBinary(bw);
			if (this.x == null)
				this.x = new AItem();
			this.x.WriteToBinary(bw);
			if (this.y == null)
				this.y = new AItem();
			this.y.WriteToBinary(bw);
			
			if (this.type == null)
				this.type = string.Empty;
			bw.Write(this.type);
		}
	} // ActionChangeRoomCharacter
	/// <summary>
	/// Record layout: BIC 507, converser object, conversation option item, changeType string item,
	/// then type.
	/// </summary>
	public class ActionConversationChangeOptionStatus : GAction
	{
		public const int BIC = 507;
		
		public AItemObject converser;
		public AItemConversationOption cOption;
		public AItemBasicString changeType;

		public ActionConversationChangeOptionStatus() : base(GAction.aConversationChangeOptionStatus)
		{
			
		}
		
		/// <summary>
		/// Conversation and option ids both come from cOption. Without a converser, a shorter text
		/// without the conversation id is returned. For example, converser "bob", conversation
		/// "d1", option "2" and change "FALSE" give "bob's conversation d1 option 2 turns false".
		/// </summary>
		override public string getID
		{
			get 
			{
				string id;
				string optStr = "<option>";
				string convStr = "<conversation>";
				if (this.cOption != null)
				{
					optStr = this.cOption.optionID;
					convStr = this.cOption.conversationID;
				}
				string cTStr = "?";
				if (this.changeType != null)
					cTStr = this.changeType.str.ToLower();
				
				if (this.converser == null)
					return "Conversation option " + optStr + " turns " + cTStr;
				
				string cStr = this.converser.objectID;
				id = cStr + "'s conversation " + convStr + " option " + optStr + " turns " + cTStr;
				
				return id;
			}
		}  // virtual getID
		
		/// <summary>
		/// Maps changeType to an option-state word and builds a one-line call. Matching is
		/// case-sensitive: "true" and "TRUE" map to eOptionOn, but "True" falls to aUnknown. For
		/// example, conversation "d1", option "2" and "false" give "d1.SetOptionState(2,
		/// DialogOptionState.eOptionOff);".
		/// </summary>
		public string GetAsAgsCode()
		{
			string funcArg;
			// changeType and cOption must be non-null here. Writing the action first guarantees
			// that, because WriteToBinary fills them.
			switch (this.changeType.str)
			{
			case "TRUE" : //fallback for old scripts
			case "true" : funcArg = "eOptionOn"; break;
			case "FALSE" : //fallback for old scripts
			case "false" : funcArg = "eOptionOff"; break;
			case "ALWAYS-FALSE" : //fallback for old scripts
			case "ALWAYS FALSE" : funcArg = "eOptionOffForever"; break;
			default : funcArg = GAction.aUnknown; break;
			}
			return cOption.conversationID + ".SetOptionState(" + cOption.optionID + ", DialogOptionState." + funcArg + ");";
		}
		
		/// <summary>
		/// The three items are read in the order converser, option, change type.
		/// </summary>
		public ActionConversationChangeOptionStatus(BinaryReader br)
		{
			this.converser = (AItemObject)AItem.CreateFromBinary(br);
			this.cOption = (AItemConversationOption)AItem.CreateFromBinary(br);
			this.changeType = (AItemBasicString) AItem.CreateFromBinary(br);
			this.type = br.ReadString();
		}
		public override void WriteToBinary(BinaryWriter bw)
		{
			bw.Write(ActionConversationChangeOptionStatus.BIC);
			if (this.converser == null)
				this.converser = new AItemObject();
			this.converser.WriteToBinary(bw);
			if (this.cOption == null)
				this.cOption = new AItemConversationOption();
			this.cOption.WriteToBinary(bw);
			if (this.changeType == null)
				this.changeType = new AItemBasicString();
			this.changeType.WriteToBinary(bw);
			
			if (this.type == null)
				this.type = string.Empty;
			bw.Write(this.type);
		}
	} // ActionConversationChangeOptionStatus
	/// <summary>
	/// No fields: the record is only BIC 508 and type.
	/// </summary>
	public class ActionConversationEnd : GAction
	{
		public const int BIC = 508;
		
		public ActionConversationEnd() : base(GAction.aConversationEnd)
		{
			
		}
		
		override public string getID
		{
			get 
			{
				string id;
				id = "Conversation Ends";
				
				return id;
			}
		} // virtual getID
		
		public ActionConversationEnd(BinaryReader br)
		{
			this.type = br.ReadString();
		}
		public override void WriteToBinary(BinaryWriter bw)
		{
			bw.Write(ActionConversationEnd.BIC);
			if (this.type == null)
				this.type = string.Empty;
			bw.Write(this.type);
		}
	} // ActionConversationEnd
	/// <summary>
	/// No fields: the record is only BIC 509 and type.
	/// </summary>
	public class ActionConversationReturn : GAction
	{
		public const int BIC = 509;
		
		public ActionConversationReturn() : base(GAction.aConversationReturn)
		{
			
		}
		
		override public string getID
		{
			get 
			{
				string id;
				id = "Return to conversation";
				
				return id;
			}
		}  // virtual getID
		
		/// <summary>
		/// The action stores no conversation, so the caller passes the id. For example, "d1" gives
		/// "d1.Return();".
		/// </summary>
		public string GetAsAgsCode(string conversationID)
		{
			return conversationID + ".Return();";
		}
		
		/// <summary>
		/// Only the type string follows the code.
		/// </summary>
		public ActionConversationReturn(BinaryReader br)
		{
			this.type = br.ReadString();
		}
		public override void WriteToBinary(BinaryWriter bw)
		{
			bw.Write(ActionConversationReturn.BIC);
			if (this.type == null)
				this.type = string.Empty;
			bw.Write(this.type);
		}
	} // ActionConversationReturn
	/// <summary>
	/// Record layout: BIC 510, converser object, conversation item, then type.
	/// </summary>
	public class ActionConversationStart : GAction
	{
		public const int BIC = 510;
		
		public AItemObject converser;
		public AItemConversation conversationID;

		public ActionConversationStart() : base(GAction.aConversationStart)
		{
			
		}
		
		/// <summary>
		/// An empty conversation string is treated the same as a missing one and shows
		/// "&lt;conversation&gt;".
		/// </summary>
		override public string getID
		{
			get 
			{
				string id;
				string converseStr = "<character>";
				if (this.converser != null)
				{
					converseStr = this.converser.objectID;
				}
				string convStr = "<conversation>";
				if ((this.conversationID != null) && (!string.IsNullOrEmpty(this.conversationID.str)))
					convStr = this.conversationID.str;
				id = "Start conversation " + convStr + " with " + converseStr;
				
				return id;
			}
		}  // virtual getID
		
		/// <summary>
		/// Needs a non-null conversationID. For example, str "d1" gives "d1.Start();".
		/// </summary>
		public string GetAsAgsCode()
		{
			return conversationID.str + ".Start();";
		}
		
		/// <summary>
		/// Reads converser before the conversation. The writer keeps the same order.
		/// </summary>
		public ActionConversationStart(BinaryReader br)
		{
			this.converser = (AItemObject)AItem.CreateFromBinary(br);
			this.conversationID = (AItemConversation)AItem.CreateFromBinary(br);
			this.type = br.ReadString();
		}
		public override void WriteToBinary(BinaryWriter bw)
		{
			bw.Write(ActionConversationStart.BIC);
			if (this.converser == null)
				this.converser = new AItemObject();
			this.converser.WriteToBinary(bw);
			if (this.conversationID == null)
				this.conversationID = new AItemConversation();
			this.conversationID.WriteToBinary(bw);
			
			if (this.type == null)
				this.type = string.Empty;
			bw.Write(this.type);
		}
	} // ActionConversationStart
	
	
	/// <summary>
	/// No fields: the record is only BIC 511 and type.
	/// </summary>
	public class ActionCutSceneBreakpoint : GAction
	{
		public const int BIC = 511;
		
		public ActionCutSceneBreakpoint() : base(GAction.aCutSceneBreakpoint)
		{
			
		}

		/// <summary>
		/// Marker text padded with spaces and dashes, like the other cutscene actions.
		/// </summary>
		override public string getID
		{
			get 
			{
				string id;
				id = " --- Breakpoint --- ";
				
				return id;
			}
		}  // virtual getID
		
		/// <summary>
		/// Only the type string follows the code.
		/// </summary>
		public ActionCutSceneBreakpoint(BinaryReader br)
		{
			this.type = br.ReadString();
		}
		public override void WriteToBinary(BinaryWriter bw)
		{
			bw.Write(ActionCutSceneBreakpoint.BIC);
			if (this.type == null)
				this.type = string.Empty;
			bw.Write(this.type);
		}
	} // ActionCutSceneBreakpoint
	
	
	/// <summary>
	/// No fields: the record is only BIC 512 and type.
	/// </summary>
	public class ActionCutSceneBreakpointFinal : GAction
	{
		public const int BIC = 512;
		
		public ActionCutSceneBreakpointFinal() : base(GAction.aCutSceneBreakpointFinal)
		{
			
		}

		override public string getID
		{
			get 
			{
				string id;
				id = " --- Final Breakpoint --- ";
				
				return id;
			}
		}  // virtual getID
		
		/// <summary>
		/// Only the type string follows the code.
		/// </summary>
		public ActionCutSceneBreakpointFinal(BinaryReader br)
		{
			this.type = br.ReadString();
		}
		public override void WriteToBinary(BinaryWriter bw)
		{
			bw.Write(ActionCutSceneBreakpointFinal.BIC);
			if (this.type == null)
				this.type = string.Empty;
			bw.Write(this.type);
		}
	} // ActionCutSceneBreakpointFinal
	
	
	/// <summary>
	/// No fields: the record is only BIC 513 and type.
	/// </summary>
	public class ActionCutSceneEnd : GAction
	{
		public const int BIC = 513;
		
		public ActionCutSceneEnd() : base(GAction.aCutSceneEnd)
		{
			
		}

		override public string getID
		{
			get 
			{
				string id;
				id = " --- End Cutscene --- ";
				
				return id;
			}
		}  // virtual getID
		
		/// <summary>
		/// Only the type string follows the code.
		/// </summary>
		public ActionCutSceneEnd(BinaryReader br)
		{
			this.type = br.ReadString();
		}
		public override void WriteToBinary(BinaryWriter bw)
		{
			bw.Write(ActionCutSceneEnd.BIC);
			if (this.type == null)
				this.type = string.Empty;
			bw.Write(this.type);
		}
	} // ActionCutSceneEnd
	
	
	/// <summary>
	/// No fields: the record is only BIC 514 and type.
	/// </summary>
	public class ActionCutSceneMini : GAction
	{
		public const int BIC = 514;
		
		public ActionCutSceneMini() : base(GAction.aCutSceneMini)
		{
			
		}

		override public string getID
		{
			get 
			{
				string id;
				id = " --- Start Mini Cutscene --- ";
				
				return id;
			}
		}  // virtual getID
		
		/// <summary>
		/// Only the type string follows the code.
		/// </summary>
		public ActionCutSceneMini(BinaryReader br)
		{
			this.type = br.ReadString();
		}
		public override void WriteToBinary(BinaryWriter bw)
		{
			bw.Write(ActionCutSceneMini.BIC);
			if (this.type == null)
				this.type = string.Empty;
			bw.Write(this.type);
		}
	} // ActionCutSceneMini

	
	/// <summary>
	/// No fields: the record is only BIC 515 and type.
	/// </summary>
	public class ActionCutSceneStart : GAction
	{
		public const int BIC = 515;
		
		public ActionCutSceneStart() : base(GAction.aCutSceneStart)
		{
			
		}

		override public string getID
		{
			get 
			{
				string id;
				id = " --- Start Cutscene --- ";
				
				return id;
			}
		}  // virtual getID
		
		/// <summary>
		/// Only the type string follows the code.
		/// </summary>
		public ActionCutSceneStart(BinaryReader br)
		{
			this.type = br.ReadString();
		}
		public override void WriteToBinary(BinaryWriter bw)
		{
			bw.Write(ActionCutSceneStart.BIC);
			if (this.type == null)
				this.type = string.Empty;
			bw.Write(this.type);
		}
	} // ActionCutSceneStart
	
	
	/// <summary>
	/// No fields: the record is only BIC 516 and type.
	/// </summary>
	public class ActionDebug : GAction
	{
		public const int BIC = 516;
		
		public ActionDebug() : base(GAction.aDebug)
		{
			
		}

		override public string getID
		{
			get 
			{
				string id;
				id = " --- Debug --- ";
				
				return id;
			}
		}  // virtual getID
		
		/// <summary>
		/// Only the type string follows the code.
		/// </summary>
		public ActionDebug(BinaryReader br)
		{
			this.type = br.ReadString();
		}
		public override void WriteToBinary(BinaryWriter bw)
		{
			bw.Write(ActionDebug.BIC);
			if (this.type == null)
				this.type = string.Empty;
			bw.Write(this.type);
		}
	} // ActionDebug
	/// <summary>
	/// Record layout: BIC 517, one string item, then type.
	/// </summary>
	public class ActionDevTemporary : GAction
	{
		public const int BIC = 517;
		
		public AItemBasicString item1;

		public ActionDevTemporary() : base(GAction.aDevTemporary)
		{
			
		}

		/// <summary>
		/// An empty suffix is used when item1 is null, so the text is then just "TEMPORARY DEV: ".
		/// </summary>
		override public string getID
		{
			get 
			{
				string id;
				string idStr = string.Empty;
				if (this.item1 != null)
					idStr = this.item1.str;
				id = "TEMPORARY DEV: " + idStr;
				
				return id;
			}
		}  // virtual getID
		
		/// <summary>
		/// Reads the string item, then type.
		/// </summary>
		public ActionDevTemporary(BinaryReader br)
		{
			this.item1 = (AItemBasicString)AItem.CreateFromBinary(br);
			this.type = br.ReadString();
		}
		public override void WriteToBinary(BinaryWriter bw)
		{
			bw.Write(ActionDevTemporary.BIC);
			if (this.item1 == null)
				this.item1 = new AItemBasicString();
			this.item1.WriteToBinary(bw);
				
			if (this.type == null)
				this.type = string.Empty;
			bw.Write(this.type);
		}
	} // ActionDevTemporary
	/// <summary>
	/// No fields: the record is only BIC 518 and type.
	/// </summary>
	public class ActionELSE : GAction
	{
		public const int BIC = 518;
		
		public ActionELSE() : base(GAction.aELSE)
		{
			
		}
		
		/// <summary>
		/// Shows the kind constant itself, "ELSE".
		/// </summary>
		override public string getID
		{
			get 
			{
				string id;
				
				id = aELSE;

				return id;
			}
		}  // virtual getID
		
		/// <summary>
		/// Only the type string follows the code.
		/// </summary>
		public ActionELSE(BinaryReader br)
		{
			this.type = br.ReadString();
		}
		public override void WriteToBinary(BinaryWriter bw)
		{
			bw.Write(ActionELSE.BIC);
			if (this.type == null)
				this.type = string.Empty;
			bw.Write(this.type);
		}
	} // ActionELSE
	/// <summary>
	/// Record layout: BIC 519, the raw Int32 Goto, then type. This is the only action in this file
	/// that writes a plain integer field.
	/// </summary>
	public class ActionENDIF : GAction
	{
		public const int BIC = 519;
		
		/// <summary>
		/// Starts at -1 unless set. Optional lets XNA content data omit it, but it is always
		/// present in the binary record.
		/// </summary>
		[ContentSerializer(Optional=true)]
		public int Goto = -1;

		public ActionENDIF() : base(GAction.aENDIF)
		{
			
		}
		
		/// <summary>
		/// Displayed as "END" rather than the kind constant "ENDIF".
		/// </summary>
		override public string getID
		{
			get 
			{
				string id;
				
				id = "END";

				return id;
			}
		}  // virtual getID
		
		/// <summary>
		/// Goto must be read before type, matching the writer.
		/// </summary>
		public ActionENDIF(BinaryReader br)
		{
			this.Goto = br.ReadInt32();
			this.type = br.ReadString();
		}
		/// <summary>
		/// Goto needs no null check because it is a value type.
		/// </summary>
		public override void WriteToBinary(BinaryWriter bw)
		{
			bw.Write(ActionENDIF.BIC);
			bw.Write(this.Goto);
			if (this.type == null)
				this.type = string.Empty;
			bw.Write(this.type);
		}
	} // ActionENDIF
	/// <summary>
	/// No fields: the record is only BIC 520 and type.
	/// </summary>
	public class ActionENDWHILE : GAction
	{
		public const int BIC = 520;
		
		public ActionENDWHILE() : base(GAction.aENDWHILE)
		{
			
		}
		
		/// <summary>
		/// Shows the kind constant itself, "ENDWHILE".
		/// </summary>
		override public string getID
		{
			get 
			{
				string id;
				
				id = aENDWHILE;

				return id;
			}
		}  // virtual getID
		
		/// <summary>
		/// Only the type string follows the code.
		/// </summary>
		public ActionENDWHILE(BinaryReader br)
		{
			this.type = br.ReadString();
		}
		public override void WriteToBinary(BinaryWriter bw)
		{
			bw.Write(ActionENDWHILE.BIC);
			if (this.type == null)
				this.type = string.Empty;
			bw.Write(this.type);
		}
	} // ActionENDWHILE
	/// <summary>
	/// Record layout: BIC 521, facer object, faced object, then type.
	/// </summary>
	public class ActionFace : GAction
	{
		public const int BIC = 521;
		
		public AItemObject facer;
		public AItemObject theFaced;

		public ActionFace() : base(GAction.aFace)
		{
			
		}

		/// <summary>
		/// For example, facer "bob" and theFaced "amy" give "bob faces amy", and
		/// "&lt;character&gt;" stands in for either when it is null.
		/// </summary>
		override public string getID
		{
			get 
			{
				string id;
				string facerStr = "<character>";
				if (this.facer != null)
					facerStr = this.facer.objectID;
				string faceeStr = "<character>";
				if (this.theFaced != null)
					faceeStr = this.theFaced.objectID;
				id = facerStr + " faces " + faceeStr;
				
				return id;
			}
		} // virtual getID
		
		/// <summary>
		/// Facer is read before the faced object. Swapping them would swap the roles after loading.
		/// </summary>
		public ActionFace(BinaryReader br)
		{
			this.facer   = (AItemObject)AItem.CreateFromBinary(br);
			this.theFaced = (AItemObject) AItem.CreateFromBinary(br);
			this.type = br.ReadString();
		}
		public override void WriteToBinary(BinaryWriter bw)
		{
			bw.Write(ActionFace.BIC);
			if (this.facer == null)
				this.facer = new AItemObject();
			this.facer.WriteToBinary(bw);
			if (this.theFaced == null)
				this.theFaced = new AItemObject();
			this.theFaced.WriteToBinary(bw);
			
			if (this.type == null)
				this.type = string.Empty;
			bw.Write(this.type);
		}
	} // ActionFace
	/// <summary>
	/// Record layout: BIC 522, facer object, direction string item, then type.
	/// </summary>
	public class ActionFaceDirection : GAction
	{
		public const int BIC = 522;
		
		public AItemObject facer;
		public AItemBasicString direction;

		public ActionFaceDirection() : base(GAction.aFaceDirection)
		{
			
		}

		/// <summary>
		/// The direction is lower-cased for display. For example, "LEFT" gives "bob faces left",
		/// and a null direction gives "bob faces &lt;direction&gt;".
		/// </summary>
		override public string getID
		{
			get 
			{
				string id;
				string facerStr = "<character>";
				if (this.facer != null)
					facerStr = this.facer.objectID;
				string directStr = "<direction>";
				if (this.direction != null)
					directStr = this.direction.str;
				string direct = directStr.ToLower();
				
				id = facerStr + " faces " + direct;
				
				return id;
			}
		}  // virtual getID
		
		/// <summary>
		/// Reads facer, then direction, then type, matching the writer.
		/// </summary>
		public ActionFaceDirection(BinaryReader br)
		{
			this.facer   = (AItemObject)AItem.CreateFromBinary(br);
			this.direction = (AItemBasicString)AItem.CreateFromBinary(br);
			this.type = br.ReadString();
		}
		/// <summary>
		/// Null fields become empty items before writing, so the reader always finds both items.
		/// </summary>
		public override void WriteToBinary(BinaryWriter bw)
		{
			bw.Write(ActionFaceDirection.BIC);
			if (this.facer == null)
				this.facer = new AItemObject();
			this.facer.WriteToBinary(bw);
			if (this.direction == null)
				this.direction = new AItemBasicString();
			this.direction.WriteToBinary(bw);
			
			if (this.type == null)
				this.type = string.Empty;
			bw.Write(this.type);
		}
	} // ActionFaceDirection
}
