using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.IO;
using ProtoBuf;
using Mivivex.XAGE.dll;
using Mivivex.XAGE.Pathfinding;

namespace Mivivex.XAGE.Global
{
	using AnimationDirection = Direction;

	/// <summary>
	/// Summary description for GObject.
	/// </summary>
	[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
	public class GObject : IComparable<GObject>, ICharacter, IHotSpot, IInventoryItem, IObject, IWalkBehind
	{

		#region Constants

		/// <summary>
		/// Used as the "argument not supplied" default for optional script coordinates and indices.
		/// </summary>
		public const int NoIntValue = 31998;

		public const string tempSHOOT = "Shoot";
		public const string tempSHOOTupper = "SHOOT";

		public const string pgID = "ID";
		public const string pgSelectionBox = "Selection Box";
		public const string pgVerb = "Verbs";
		public const string pgLanvodexMisc = "Sam Misc.";

		public const string sBoundaryMinimumX = "Minimum X";
		public const string sBoundaryMinimumY = "Minimum Y";
		public const string sBoundaryMaximumX = "Maximum X";
		public const string sBoundaryMaximumY = "Maximum Y";

		public const string selectionTypeManualBox = "Manual Box";
		public const string selectionTypeDynamicBox = "Dynamic Box";
		public const string selectionTypePerPixel = "Per-pixel";

		public const int BIC = 999;

		#endregion

		#region Variables

		[ReadOnly(true)]
		[Description("Internal ID")]
		[Category(pgID)]
		[XmlAttribute("id")]
		public string id { get; set; }
		public int IntID { get; set; }

		[Description("Display name")]
		[XmlAttribute("name")]
		[ContentSerializer(Optional = true)]
		[Category(pgID)]
		public string name { get; set; }

		[XmlAttribute("textureRef")]
		public string textureRef { get; set; }

		[XmlAttribute("direction")]
		[Description("Direction currently facing")]
		[Category(pgID)]
		public direction Direction { get; set; }

		[XmlAttribute("wx")]
		public int wx;
		[XmlAttribute("wy")]
		public int wy;
		[XmlAttribute("wdir")]
		[ContentSerializer(Optional = true)]
		public string wdir;
		[XmlAttribute("inRoom")]
		[ContentSerializer(Optional = true)]
		public string inRoom;

		[ProtoMember(3000)]
		public float objectScaleWB = 1.0f;
		
		[ProtoMember(3001)]
		public string WalkingEndDirection = "";

		[XmlAttribute("x1")]
		public int x1 { get; set; }
		[XmlAttribute("y1")]
		public int y1 { get; set; }
		[XmlAttribute("x2")]
		public int x2 { get; set; }
		[XmlAttribute("y2")]
		public int y2 { get; set; }
		private TaskScript BlockingScript;

		[ProtoMember(4000)]
		public int previousRoomIntIndex;

		[ProtoMember(9000)]
		public CurrentDisplay CurrentDisplay;

		[XmlIgnore]
		public Vector2 DEBUG_dest = Vector2.Zero;

		[ProtoMember(3050)]
		public List<WalkStep> WalkSteps;

		public ObjectType ObjType;

		[XmlIgnore]
		public Overlay DialogueOverlay;
		private Vector2 FontPos;
		private string dialogue = "";

		[ProtoMember(3030)]
		public List<String> inventory = new List<string>();

		[XmlIgnore]
		public Texture2D Texture;
		[XmlIgnore]
		public BooleanMatrix AlphaMap;
		[XmlIgnore]
		public SpriteFont DialogueFont;
		[XmlIgnore]
		public GView viewWalk;
		[XmlIgnore]
		public GView viewTalk;
		[ProtoMember(3002)]
		public bool StandingStill;
		[ProtoMember(3003)]
		public bool Walking;
		[ProtoMember(3004)]
		public bool InitWalking;
		[ProtoMember(3005)]
		public bool useWalkAnimation;
		[ProtoMember(3006)]
		public bool WalkEnd;
		[ProtoMember(3007)]
		public bool WalkAnywhere;
		[ProtoMember(3008)]
		public bool Talking;
		[ProtoMember(3010)]
		public bool Paused;
		[ProtoMember(3011)]
		public string keepFacingObjectID;
		[XmlIgnore]
		public List<GEvent> Events;

		int _bodyAnimNum;

		int _headAnimNum;
		int _xoffbody;
		int _xoff2body;
		int _yoffbody;
		Rectangle _bodyRect;
		[ProtoMember(3012)]
		public bool hasMoved;
		[ProtoMember(3013)]
		public string[] overWalkBoxIDs;

		[ProtoMember(3014)]
		public int AF_BodyStandStillLeft;
		[ProtoMember(3015)]
		public int AF_BodyStandStillRight;
		[ProtoMember(3016)]
		public int AF_BodyStandStillDown;
		[ProtoMember(3017)]
		public int AF_BodyStandStillUp;

		[XmlIgnore]
		public bool IsSetup;

		SpriteEffects currentFrameFlip;

		[ContentSerializer(Optional = true)]
		public string currentFrameString;

		[ProtoMember(3023)]
		public bool performingCustomAnim;
		[ProtoMember(3024)]
		public float currentMoveSpeed; // This is the same as walkSpeed -- except for one occasion where the special object is not allowed to walk off-path
		// so if the player attempts to move him off path then his movespeed will be set to 0 for a while
		// and reset to walkSpeed once he walks back on path
		public bool isVisible;
		public bool isEnabled;
		public bool isPlayer;
		public bool isCharacter;
		public string selectionType;

		[ProtoMember(3031)]
		public GObject activeInventoryObj;
		[ProtoMember(3032)]
		public AItemObject activeInventory;
		[ProtoMember(3033)]
		public int inventoryPosition;
		[ProtoMember(3034)]
		public string OriginalRoom;
		[ProtoMember(3035)]
		public float fTalkLength;
		[ProtoMember(3042)]
		public bool UsingVoiceAudio;

		[ProtoMember(3036)]
		public float fPauseLength;
		[ProtoMember(3037)]
		public float fPauseAfterActionLength;
		[ProtoMember(3038)]
		public float fWalkAnim;
		[ProtoMember(3039)]
		public float fTalkAnim;
		[ProtoMember(3040)]
		public float fTalkAnimPos;
		[ProtoMember(3041)]
		public float fCustomAnim;

		public string onAnyClick { get; set; }

		[Category(pgLanvodexMisc)]
		[Description("Walking Speed.")]
		public float walkSpeed { get; set; }

		public float fWalkAnimReset { get; set; }
		public float fTalkAnimReset { get; set; }

		public byte dialogueColourRed;
		public byte dialogueColourGreen;
		public byte dialogueColourBlue;
		public byte dialogueColourAlpha;

		public float colourRed;
		public float colourGreen;
		public float colourBlue;
		public float colourAlpha;

		private SoundEffectInstance voiceInstance;
		private string _voiceID;
		private Vector2 oldDrawPosition;

		public byte colourRedByte
		{
			get
			{
				// Colours are stored as floats and clamped to the byte range. For example, 300
				// becomes 255 and -5 becomes 0.
				if (colourRed <= 0)
					return 0;

				if (colourRed >= 255)
					return 255;

				return (byte)(colourRed);
			}
		}

		public byte colourGreenByte
		{
			get
			{
				if (colourGreen <= 0)
					return 0;

				if (colourGreen >= 255)
					return 255;

				return (byte)(colourGreen);
			}
		}

		public byte colourBlueByte
		{
			get
			{
				if (colourBlue <= 0)
					return 0;

				if (colourBlue >= 255)
					return 255;

				return (byte)(colourBlue);
			}
		}

		public byte colourAlphaByte
		{
			get
			{
				if (colourAlpha <= 0)
					return 0;

				if (colourAlpha >= 255)
					return 255;

				return (byte)(colourAlpha);
			}
		}

		public string outline;

		[XmlIgnore]
		public List<CustomAnim> CustomAnims = new List<CustomAnim>();

		public bool enableWalktoXYPoints;
		public bool autoUpdateWalktoXYPoints;

		public bool neverDraw;

		public Vector2 Position;
		public Vector2 Destination;

		public float objectScale;
		public bool ScaleAffectedByWalkbox;
		public string fontRef;
		public int maxDialogueWidth;
		public int dialogueYPosition;
		
		public bool useZPosForDrawOrder;
		public int zPos;

		public bool PlayerStartsWithItem;

		private List<GView> viewlist = new List<GView>();

		private List<OnGive> ongivelist = new List<OnGive>();

		private List<OnUse> onuseslist = new List<OnUse>();

		private List<Conversation> conversationlist = new List<Conversation>();

		[ContentSerializer(Optional = true)]
		public string viewWalkID;
		[ContentSerializer(Optional = true)]
		public string viewTalkID;

		public int LoopNoExplicit;

		[XmlIgnore]
		[Browsable(false)]
		public List<AnimFrame> Anims;

		[XmlIgnore]
		public List<Variable> Variables = new List<Variable>();
		
		public static readonly Color Gray = new Color(80, 80, 80);

		[XmlIgnore]
		public static string DEBUG_string = "";
		public static bool usePool = true;
		private static QuickPool<GObject> pool = new QuickPool<GObject>(200);

		#endregion

		#region Constructors

		public GObject()
		{
			CreateLists();
		}

		/// <summary>
		/// Without initialise, only the lists are null-free (through field initialisers); colours,
		/// speed and flags keep default values.
		/// </summary>
		public GObject(bool initialise, ObjectType objType)
		{
			if (initialise)
				Initialise("");

			ObjType = objType;
		}

		public GObject(string id)
		{
			Initialise(id);
		}

		public void Initialise(string id)
		{
			this.id = id;
			maxDialogueWidth = 200;
			dialogueYPosition = -65;
			colourRed = 255;
			colourGreen = 255;
			colourBlue = 255;
			colourAlpha = 255;
			dialogueColourRed = 255;
			dialogueColourGreen = 255;
			dialogueColourBlue = 255;
			dialogueColourAlpha = 255;
			isCharacter = false;
			isVisible = true;
			isEnabled = true;
			outline = "Full";
			fontRef = "default_dialogue";
			objectScale = 1.0f;
			isPlayer = false;
			walkSpeed = 9;
			fWalkAnimReset = 0.1f;
			fTalkAnimReset = 0.1f;
			enableWalktoXYPoints = true;
			autoUpdateWalktoXYPoints = true;
			neverDraw = false;
			selectionType = selectionTypePerPixel;
			useZPosForDrawOrder = false;
			zPos = 0;
			LoopNoExplicit = -1;
			ObjType = ObjectType.Object;
			CreateLists();
		}

		/// <summary>
		/// Views, give, use and conversation lists come from field initialisers; only these three
		/// are created here.
		/// </summary>
		private void CreateLists()
		{
			Anims = new List<AnimFrame>();
			Variables = new List<Variable>();
			Events = new List<GEvent>();
		}
		#endregion

		public override string ToString()
		{
			string prefix = string.Empty;
			if (isCharacter)
				prefix = "Character: ";
			else
				prefix = "Object: ";

			return prefix + " " + id;
		}

		public int GetZorYPosition()
		{
			if (useZPosForDrawOrder)
				return zPos;

			return (int)Position.Y;
		}

		/// <summary>
		/// Draw order is by baseline or Y, with ties broken by id, so objects on the same line keep
		/// a stable order.
		/// </summary>
		public int CompareTo(GObject other)
		{
			int pos = GetZorYPosition();
			int otherPos = other.GetZorYPosition();
			if (pos != otherPos)
			{
				return pos.CompareTo(otherPos);
			}
			else
			{
				return id.CompareTo(other.id);
			}
		}

		[Browsable(false)]
		public string getID
		{
			get { return id; }
		}

		public string getNodeTag(string roomID)
		{
			return "CHARACTER:" + roomID + "~" + id;
		}

		#region XMLAnim

		// ANIMATIONS
		public int GetAnimIndex(string tag)
		{
			int counter = 0;
			foreach (AnimFrame thisAnim in Anims)
			{
				if (thisAnim.tag == tag)
				{
					return counter;
				}
				counter++;
			}
			return -1;
		}

		/// <summary>
		/// Returns a string array of the animation IDs. DOES NOT INCLUDE ANY BLANK ANIMATIONS.
		/// Includes duplicates
		/// </summary>
		/// <returns></returns>
		public string[] GetAnimIDs()
		{
			List<string> tags = new List<string>();
			foreach (AnimFrame thisAnim in Anims)
			{
				if (thisAnim.tag != null && thisAnim.tag != string.Empty)
				{
					tags.Add(thisAnim.tag);
				}
			}
			return tags.ToArray();
		}

		/// <summary>
		/// Returns a string array of the animation IDs. DOES NOT INCLUDE ANY BLANK ANIMATIONS.
		/// Includes duplicates
		/// </summary>
		/// <returns></returns>
		public List<string> GetAnimIDsList()
		{
			List<string> tags = new List<string>();
			foreach (AnimFrame thisAnim in Anims)
			{
				if (thisAnim.tag != null && thisAnim.tag != string.Empty)
				{
					tags.Add(thisAnim.tag);
				}
			}
			return tags;
		}

		/// <summary>
		/// Returns the new index of the item
		/// </summary>
		/// <param name="index"></param>
		public int MoveAnimUp(int index)
		{
			// A copy is inserted one place earlier, then the original, now one place further
			// along, is removed. For example, [A,B,C] with index 2 becomes [A,C,B].
			if (index > 0)
			{
				Anims.Insert(index - 1, Anims[index]);
				Anims.RemoveAt(index + 1);
				return index - 1;
			}
			return index;
		}

		/// <summary>
		/// Returns the new index of the item
		/// </summary>
		/// <param name="index"></param>
		public int MoveAnimDown(int index)
		{
			// The copy goes two places on because the original is still in the list. For example,
			// [A,B,C] with index 0 becomes [B,A,C].
			if (index + 1 < Anims.Count)
			{
				Anims.Insert(index + 2, Anims[index]);
				Anims.RemoveAt(index);
				return index + 1;
			}
			return index;
		}

		#endregion

		[XmlIgnore]
		public CustomAnim[] CustomAnimsArrayForXML
		{
			get
			{
				CustomAnim[] returnArray = new CustomAnim[CustomAnims.Count];
				CustomAnims.CopyTo(returnArray);
				return returnArray;
			}
			set
			{
				if (value == null)
				{
					return;
				}

				CustomAnim[] items = value;
				CustomAnims.Clear();
				foreach (CustomAnim item in items)
				{
					CustomAnims.Add(item);
				}
			}
		}
		
		public void AddCustomAnim(CustomAnim customanim)
		{
			CustomAnims.Add(customanim);
		}
		
		public void InsertCustomAnim(int index, CustomAnim item)
		{
			CustomAnims.Insert(index, item);
		}
		
		public void DeleteCustomAnim(int index)
		{
			CustomAnims.RemoveAt(index);
		}
		
		public int GetCustomAnimIndex(string ID)
		{
			int count = 0;
			foreach (CustomAnim thisCustomAnim in CustomAnims)
			{
				if (thisCustomAnim.id == ID)
				{
					return count;
				}
				count++;
			}
			return -1;
		}

		public string[] GetCustomAnimIDs()
		{
			List<string> IDs = new List<string>();
			foreach (CustomAnim thisCustomAnim in CustomAnims)
			{
				IDs.Add(thisCustomAnim.id);
			}

			return IDs.ToArray();
		}

		public List<string> GetCustomAnimIDsList()
		{
			List<string> IDs = new List<string>();
			foreach (CustomAnim thisCustomAnim in CustomAnims)
			{
				IDs.Add(thisCustomAnim.id);
			}

			return IDs;
		}

		#region Views

		[XmlIgnore]
		public GView[] Views
		{
			get
			{
				GView[] returnArray = new GView[viewlist.Count];
				viewlist.CopyTo(returnArray);
				return returnArray;
			}
			set
			{
				if (value == null)
				{
					return;
				}

				GView[] items = value;
				viewlist.Clear();
				foreach (GView item in items)
				{
					viewlist.Add(item);
				}
			}
		}

		
		public void AddView(GView view)
		{
			viewlist.Add(view);
		}

		
		public void InsertView(int index, GView item)
		{
			viewlist.Insert(index, item);
		}

		
		public void DeleteView(int index)
		{
			viewlist.RemoveAt(index);
		}

		public int GetViewIndex(string ID)
		{
			GView[] orderedList = new GView[viewlist.Count];
			viewlist.CopyTo(orderedList);
			int count = 0;
			foreach (GView view in orderedList)
			{
				if (view.id == ID)
				{
					return count;
				}
				count++;
			}
			return -1;
		}
 
		public string[] GetViewIDs()
		{
			List<string> IDs = new List<string>();
			foreach (GView view in viewlist)
			{
				IDs.Add(view.id);
			}

			return IDs.ToArray();
		}
		#endregion

		#region OnGiveTo
		[XmlElement("OnGiveTo")]
		public OnGive[] OnGives
		{
			get
			{
				OnGive[] returnArray = new OnGive[ongivelist.Count];
				ongivelist.CopyTo(returnArray);
				return returnArray;
			}
			set
			{
				if (value == null)
				{
					return;
				}

				OnGive[] items = value;
				ongivelist.Clear();
				foreach (OnGive item in items)
				{
					ongivelist.Add(item);
				}
			}
		}

		
		public void AddOnGive(OnGive ongive)
		{
			ongivelist.Add(ongive);
		}

		
		public void InsertOnGive(int index, OnGive item)
		{
			ongivelist.Insert(index, item);
		}

		
		public void DeleteOnGive(int index)
		{
			ongivelist.RemoveAt(index);
		}

		
		public int GetOnGiveIndex(string objectID, string scriptID)
		{
			OnGive[] orderedList = new OnGive[ongivelist.Count];
			ongivelist.CopyTo(orderedList);
			// Both sides are trimmed and upper-cased, so matching ignores case and surrounding
			// spaces.
			objectID = objectID.Trim().ToUpper();
			scriptID = scriptID.Trim().ToUpper();

			int count = 0;
			foreach (OnGive ongive in orderedList)
			{
				string CurobjectID = ongive.objectID.Trim().ToUpper();
				string CurscriptID = ongive.scriptID.Trim().ToUpper();

				if (CurobjectID == objectID && CurscriptID == scriptID)
				{
					return count;
				}
				count++;
			}
			return -1;
		}
		#endregion

		#region OnUseWith
		[XmlElement("OnUseWith")]
		public OnUse[] OnUses
		{
			get
			{
				OnUse[] returnArray = new OnUse[onuseslist.Count];
				onuseslist.CopyTo(returnArray);
				return returnArray;
			}
			set
			{
				if (value == null)
				{
					return;
				}

				OnUse[] items = value;
				onuseslist.Clear();
				foreach (OnUse item in items)
				{
					onuseslist.Add(item);
				}
			}
		}

		
		public void AddOnUse(OnUse onuse)
		{
			onuseslist.Add(onuse);
		}

		
		public void InsertOnUse(int index, OnUse item)
		{
			onuseslist.Insert(index, item);
		}

		
		public void DeleteOnUse(int index)
		{
			onuseslist.RemoveAt(index);
		}

		
		public int GetOnUseIndex(string roomID, string objectID, string scriptID)
		{
			OnUse[] orderedList = new OnUse[onuseslist.Count];
			onuseslist.CopyTo(orderedList);
			roomID = roomID.Trim().ToUpper();
			objectID = objectID.Trim().ToUpper();
			scriptID = scriptID.Trim().ToUpper();

			int count = 0;
			foreach (OnUse onuse in orderedList)
			{
				string CurRoomObjectID = onuse.roomObjectID.Trim().ToUpper();
				string CurobjectID = onuse.objectID.Trim().ToUpper();
				string CurscriptID = onuse.scriptID.Trim().ToUpper();

				if (CurobjectID == objectID && CurRoomObjectID == roomID && CurscriptID == scriptID)
				{
					return count;
				}
				count++;
			}
			return -1;
		}
		#endregion

		#region Variables

		[XmlElement("Variables")]
		public Variable[] VariablesArrayForXML
		{

			get
			{
				Variable[] returnArray = new Variable[Variables.Count];
				Variables.CopyTo(returnArray);
				return returnArray;
			}
			set
			{
				if (value == null)
				{
					return;
				}

				Variable[] items = value;
				Variables.Clear();
				foreach (Variable item in items)
				{
					Variables.Add(item);
				}
			}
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

		public int GetVariableIndex(string ID)
		{
			int count = 0;
			foreach (Variable thisVariable in Variables)
			{
				// Variable lookup ignores case and returns the first match.
				if (string.Compare(ID, thisVariable.id, StringComparison.OrdinalIgnoreCase) == 0)
				{
					return count;
				}
				count++;
			}
			return -1;
		}

		public Variable GetVariable(string variableID)
		{
			int varIndex = GetVariableIndex(variableID);
			if (varIndex >= 0)
			{
				return Variables[varIndex];
			}
			return null;
		}

		public string[] GetVariableIDList()
		{
			List<string> IDs = new List<string>();
			foreach (Variable thisVariable in Variables)
			{
				IDs.Add(thisVariable.id);
			}

			return IDs.ToArray();
		}

		public string[] GetVariableIDListPrefixed()
		{
			string[] IDs = GetVariableIDList();
			List<string> prefixedIDs = new List<string>();
			foreach (string ID in IDs)
			{
				prefixedIDs.Add(Variable.prefix + ID);
			}

			return prefixedIDs.ToArray();
		}

		/// <summary>
		/// This may contain the prefix, or again, it may not!
		/// </summary>
		/// <param name="varID"></param>
		/// <returns></returns>
		public AItem GetValueFromVariableID(string varID)
		{
			// Drops one character per pass, which strips the prefix only while the prefix is one
			// character long.
			while (varID.StartsWith(Variable.prefix))
			{
				varID = varID.Substring(1, varID.Length - 1);
			}
			int varIndex = GetVariableIndex(varID);
			if (varIndex >= 0)
			{
				return Variables[varIndex].value;
			}
			return null;
		}

		#endregion 

		#region Conversations
		[XmlElement("Conversation")]
		[Browsable(false)]
		public Conversation[] Conversations
		{
			get
			{
				Conversation[] returnArray = new Conversation[conversationlist.Count];
				conversationlist.CopyTo(returnArray);
				return returnArray;
			}
			set
			{
				if (value == null)
				{
					return;
				}

				Conversation[] items = value;
				conversationlist.Clear();
				foreach (Conversation item in items)
				{
					conversationlist.Add(item);
				}
			}
		}

		
		public void AddConversation(Conversation conversation)
		{
			conversationlist.Add(conversation);
		}

		
		public void InsertConversation(int index, Conversation item)
		{
			conversationlist.Insert(index, item);
		}

		
		public void DeleteConversation(int index)
		{
			conversationlist.RemoveAt(index);
		}

		
		public int GetConversationIndex(string ID)
		{
			Conversation[] orderedList = new Conversation[conversationlist.Count];
			conversationlist.CopyTo(orderedList);
			int count = 0;
			foreach (Conversation converse in orderedList)
			{
				if (converse.id == ID)
				{
					return count;
				}
				count++;
			}
			return -1;
		}

		public string[] GetConversationIDs()
		{
			List<string> IDs = new List<string>();
			foreach (Conversation converse in conversationlist)
			{
				IDs.Add(converse.id);
			}

			return IDs.ToArray();
		}
		#endregion

		#region Events
		[XmlElement("Events")]
		public GEvent[] EventsArrayForXML
		{
			get
			{
				GEvent[] returnArray = new GEvent[Events.Count];
				Events.CopyTo(returnArray);
				return returnArray;
			}
			set
			{
				if (value == null)
				{
					return;
				}

				GEvent[] items = value;
				Events.Clear();
				foreach (GEvent item in items)
				{
					Events.Add(item);
				}
			}
		}

		public GEvent GetEvent(int intID)
		{
			foreach (GEvent thisEvent in Events)
			{
				if (thisEvent.IntID == intID)
				{
					return thisEvent;
				}
			}

			return null;
		}

		public void AddEvent(int intID, string scriptID)
		{
			// An empty script id adds nothing. An existing event with the same number has its
			// script replaced.
			if (string.IsNullOrEmpty(scriptID))
				return;

			GEvent existingEvent = GetEvent(intID);
			if (existingEvent == null)
			{
				existingEvent = new GEvent(intID, scriptID);
				Events.Add(existingEvent);
			}
			else
			{
				existingEvent.ScriptID = scriptID;
			}
		}
		#endregion

		#region Binary write/read
		#region Read
		public void PopulateStaticDataFromBinary(BinaryReader br)
		{
			// Records are read until the 99999 end marker. Any other code throws, so the writer
			// and reader must agree on the codes.
			for (int nextCode = br.ReadInt32(); nextCode != GAction.BIC_ExitCollection; nextCode = br.ReadInt32())
			{
				switch (nextCode)
				{
					case AnimFrame.BIC:
						AnimFrame newAnimFrame = new AnimFrame(br);
						Anims.Add(newAnimFrame);
						break;

					case CustomAnim.BIC:
						CustomAnim newCustomAnim = new CustomAnim(br);
						CustomAnims.Add(newCustomAnim);
						break;

					case GView.BIC:
						GView newView = new GView(br);
						viewlist.Add(newView);
						break;

					default:
						throw new System.Exception("Unknown Object Item (from binary) " + nextCode);
				}
			}
		}
		#endregion
		#region Write

		public void WriteToBinary(BinaryWriter bw)
		{
			// BIC and the id are written before the records, so the reader of this block must
			// consume them before calling PopulateStaticDataFromBinary.
			bw.Write(BIC);
			bw.Write(id);

			foreach (AnimFrame frame in Anims)
			{
				frame.WriteToBinary(bw);
			}

			foreach (CustomAnim customanim in CustomAnims)
			{
				customanim.WriteToBinary(bw);
			}

			foreach (GView view in Views)
			{
				view.WriteToBinary(bw);
			}

			// This end marker is the terminator PopulateStaticDataFromBinary looks for.
			bw.Write(GAction.BIC_ExitCollection);
		}
		#endregion
		#endregion

		#region Overlay / Text / Dialogue

		public List<string> SetUpDialogueLines(string text, int maxWidth, SpriteFont font, bool aboveHead, bool indent)
		{
			List<string> lines = Overlay.SplitUpLines(text, maxWidth, font, indent);

			if (aboveHead)
			{
				float Scale = objectScale * objectScaleWB;
				FontPos = new Vector2(Position.X, Position.Y + (dialogueYPosition * Scale));
				// Each extra line raises the text by one line height minus 2 px. The result is
				// held at least 3 px below the top edge.
				FontPos.Y -= (font.MeasureString(text).Y - 2) * (lines.Count - 1);

				if (FontPos.Y < 3)
				{
					FontPos.Y = 3;
				}
			}

			return lines;
		}

		
		public void SetUpDialogueOverlay(string text, int maxWidth, SpriteFont font)
		{
			// Raises the text block so that its bottom sits at the head anchor. If that would put
			// the top line above y = 2, the shift is reduced so the top lands exactly at 2. For
			// example, with the top line at 40 and a block height of 60, the shift becomes 38.
			int minYDist = 2;
			float Scale = objectScale * objectScaleWB;
			DialogueOverlay = new Overlay();
			// The overlay is centred on the character by starting half the maximum width to its
			// left.
			DialogueOverlay.X = (int)(Position.X - (maxWidth / 2));
			// The anchor sits dialogueYPosition pixels from the character's feet, scaled with the
			// character. For example, -65 at scale 0.5 gives -32.
			DialogueOverlay.Y = (int)(Position.Y + (dialogueYPosition * Scale));
			DialogueOverlay.Width = maxWidth;
			DialogueOverlay.Alignment = TextAlignment.TopCentre;
			DialogueOverlay.SetText(maxWidth, DialogueFont, new Color(dialogueColourRed, dialogueColourGreen, dialogueColourBlue, dialogueColourAlpha), text);
			// This assumes SetText produced at least one line.
			TextLine top = DialogueOverlay.TextLines[0];
			TextLine bottom = DialogueOverlay.TextLines[DialogueOverlay.TextLines.Count - 1];
			int height = (int)(bottom.Position.Y + bottom.Size.Y - top.Position.Y);

			if (top.Position.Y - height < minYDist) // Don't want it cut off at the top
			{
				height = (int)(top.Position.Y) - minYDist;
			}

			foreach (TextLine tl in DialogueOverlay.TextLines)
			{
				tl.Position.Y -= height;
			}
		}

		
		public void SetUpDialogueOverlay(string text, int x, int y, int maxWidth, SpriteFont font)
		{
			DialogueOverlay = new Overlay();
			DialogueOverlay.X = x;
			DialogueOverlay.Y = y;
			DialogueOverlay.Width = maxWidth;
			DialogueOverlay.Alignment = TextAlignment.TopCentre;
			DialogueOverlay.SetText(maxWidth, DialogueFont, new Color(dialogueColourRed, dialogueColourGreen, dialogueColourBlue, dialogueColourAlpha), text);
			TextLine top = DialogueOverlay.TextLines[0];
			TextLine bottom = DialogueOverlay.TextLines[DialogueOverlay.TextLines.Count - 1];
			int height = (int)((bottom.Position.Y + bottom.Size.Y - top.Position.Y));
			// The at-point overlay is centred vertically on y by moving up half its height.
			int halfHeight = height / 2;

			foreach (TextLine tl in DialogueOverlay.TextLines)
			{
				tl.Position.Y -= halfHeight;
			}
		}

		#endregion

		#region Life and Drawing

		[XmlIgnore]
		public int x
		{
			get { return X; }
			set { X = value; }
		}

		[XmlIgnore]
		public int y
		{
			get { return Y; }
			set { Y = value; }
		}

		[XmlIgnore]
		public bool Visible
		{
			get { return isVisible; }
			set { isVisible = value; }
		}

		[XmlIgnore]
		public bool ManualScaling
		{
			get { return !ScaleAffectedByWalkbox; }
			set
			{
				ScaleAffectedByWalkbox = !value;
				ReScaleCharacter(false);
			}
		}

		[XmlIgnore]
		public int Scaling
		{
			// Scaling is a percentage. For example, 150 sets a scale of 1.5.
			get { return (int)(objectScale * 100f); }
			set
			{
				objectScale = value / 100f;
				ReScaleCharacter(false);
			}
		}

		[XmlIgnore]
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		[XmlIgnore]
		public bool Speaking
		{
			get { return Talking; }
		}

		[XmlIgnore]
		public int PreviousRoom
		{
			get { return previousRoomIntIndex; }
		}

		[XmlIgnore]
		public int Graphic
		{
			get
			{
				if (BodyAnimNum < 0)
					return -1;

				AnimFrame frame = Anims[BodyAnimNum];

				if (frame == null)
					return -1;

				return frame.intID;
			}
			set
			{
				foreach (AnimFrame frame in Anims)
				{
					// Every frame with this number is applied, so the last match wins.
					if (frame.intID == value)
					{
						currentFrameString = frame.tag;
						BodyAnimNum = GetAnimIndex(currentFrameString);
					}
				}
			}
		}

		[XmlIgnore]
		public bool Clickable
		{
			get { return isEnabled; }
			set { isEnabled = value; }
		}

		[XmlIgnore]
		public bool IgnoreScaling
		{
			get { return !ScaleAffectedByWalkbox; }
			set { ScaleAffectedByWalkbox = !value; }
		}

		[XmlIgnore]
		public int X
		{
			// Script coordinates are half of room pixels in half-size mode, rounded down. For
			// example, 301 gives 150.
			get { return Game1.AdjustCoordinateDown((int)Position.X); }
			set
			{
				Position.X = Game1.AdjustCoordinateUp(value);
				ReScaleCharacter(true);
			}
		}

		[XmlIgnore]
		public int Y
		{
			get { return Game1.AdjustCoordinateDown((int)Position.Y); }
			set
			{
				Position.Y = Game1.AdjustCoordinateUp(value);
				ReScaleCharacter(true);
			}
		}

		[XmlIgnore]
		public int BlockingWidth
		{
			get { return NotImplemented.ReturnInt("BlockingWidth", false); }
			set { NotImplemented.ReturnVoid("BlockingWidth", false); }
		}

		[XmlIgnore]
		public int Frame
		{
			get { return NotImplemented.ReturnInt("GObject.Frame(get)", false); }
			set
			{
				// The frame is shown as a fixed still, so looping and performed playback are
				// turned off.
				CurrentDisplay.StepPosition = value;
				BodyAnimNum = GetAnimFrameNumberFromCustomAnim(CurrentDisplay.Anim, CurrentDisplay.StepPosition);
				performingCustomAnim = false;
				CurrentDisplay.Loop = false;
			}
		}

		[XmlIgnore]
		public bool IgnoreWalkbehinds
		{
			get { return NotImplemented.ReturnBool("IgnoreWalkbehinds", false); }
			set { NotImplemented.ReturnVoid("IgnoreWalkbehinds", false); }
		}

		[XmlIgnore]
		public bool Solid
		{
			get { return NotImplemented.ReturnBool("Solid", false); }
			set { NotImplemented.ReturnVoid("Solid", false); }
		}

		/// <summary>
		/// Moves the player the given distance in the given direction. The player remains in the current inRoom.
		/// The blockingStyle parameter will determine how this action interacts with other scripts. You
		/// may also specify where the character must be walking.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="speed"></param>
		/// <param name="blockingStyle"></param>
		/// <param name="walkWhere"></param>
		public void Move(int x, int y, int speed, BlockingStyle blockingStyle = BlockingStyle.eBlock, WalkWhere walkWhere = WalkWhere.eWalkableAreas)
		{
			IWalkOrIMove(false, x, y, speed, blockingStyle, walkWhere);
		}

		/// <summary>
		/// Instantaneously changes the position of this character to the given point. The
		/// character will not walk to it, but will be instantaneously moved to
		/// the location specified.If you design your own movement system then this
		/// function is also useful for synchronizing, for example, the character's
		/// XY pixel co - ordinates with its room XY walkable areas.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		public void SetPosition(int x, int y)
		{
			this.x = x;
			this.y = y;

			ReScaleCharacter(true);
		}

		public int GetProperty(string property)
		{
			return NotImplemented.ReturnInt("GetProperty", false);
		}

		public string GetTextProperty(string property)
		{
			return NotImplemented.ReturnString("GetTextProperty", false);
		}

		public bool IsCollidingWithObject(IObject obj)
		{
			return NotImplemented.ReturnBool("IsCollidingWithObject", false);
		}

		public void MergeIntoBackground()
		{
			NotImplemented.ReturnVoid("MergeIntoBackground", false);
		}

		/// <summary>
		/// The walk view is left unchanged when no view has this number. The frame is applied only
		/// when a loop is also given.
		/// </summary>
		public void SetView(int view, int loop = -1, int frame = -1)
		{
			foreach (GView thisView in Views)
			{
				if (thisView.intID == view)
				{
					viewWalk = thisView;
					break;
				}
			}

			if (viewWalk != null)
			{
				if (loop >= 0)
				{
					Loop = loop;
					if (frame >= 0)
					{
						Frame = frame;
					}

				}
			}
		}

		public void StopAnimating()
		{
			NotImplemented.ReturnVoid("StopAnimating", false);
		}

		public void Tint(int red, int green, int blue, int saturation, int luminance)
		{
			NotImplemented.ReturnVoid("Tint", false);
		}
		#endregion

		#region Scripting Properties

		[XmlIgnore]
		public IInventoryItem ActiveInventory
		{
			// This reads and writes the player's active item, whichever character it is called on.
			// A null value or a non-GObject value clears it.
			get { return Game1.PLAYER.activeInventoryObj; }
			set
			{
				Game1.PLAYER.activeInventoryObj = value as GObject;
				GObject item = value as GObject;

				if (item == null)
				{
					Game1.GR.LoseActiveInventory();
					return;
				}

				Game1.GR.SetActiveInventory(item.id);
			}
		}

		[XmlIgnore]
		public bool Animating
		{
			get { return NotImplemented.ReturnBool("Animating", false); }
		}

		[XmlIgnore]
		public int AnimationSpeed
		{
			get { return NotImplemented.ReturnInt("AnimationSpeed", false); }
			set { NotImplemented.ReturnVoid("AnimationSpeed", false); }
		}

		[XmlIgnore]
		public int Baseline
		{
			// A positive baseline switches draw ordering to zPos. Zero or a negative value returns
			// it to the Y position.
			get { return zPos; }
			set
			{
				zPos = value;

				if (zPos > 0)
					useZPosForDrawOrder = true;
				else
					useZPosForDrawOrder = false;
			}
		}

		[XmlIgnore]
		public int BlinkInterval
		{
			get { return NotImplemented.ReturnInt("BlinkInterval", false); }
			set { NotImplemented.ReturnVoid("BlinkInterval", false); }
		}

		[XmlIgnore]
		public int BlinkView
		{
			get { return NotImplemented.ReturnInt("BlinkView", false); }
			set { NotImplemented.ReturnVoid("BlinkView", false); }
		}

		[XmlIgnore]
		public bool BlinkWhileThinking
		{
			get { return NotImplemented.ReturnBool("BlinkWhileThinking", false); }
			set { NotImplemented.ReturnBool("BlinkWhileThinking", false); }
		}

		[XmlIgnore]
		public int BlockingHeight
		{
			get { return NotImplemented.ReturnInt("BlockingHeight", false); }
			set { NotImplemented.ReturnVoid("BlockingHeight", false); }
		}

		[XmlIgnore]
		public bool DiagonalLoops
		{
			get { return NotImplemented.ReturnBool("DiagonalLoops", false); }
			set { NotImplemented.ReturnVoid("DiagonalLoops", false); }
		}

		[XmlIgnore]
		public bool HasExplicitTint
		{
			get { return NotImplemented.ReturnBool("HasExplicitTint", false); }
		}

		[XmlIgnore]
		public int ID
		{
			get { return NotImplemented.ReturnInt("ID", false); }
		}

		[XmlIgnore]
		public int IdleView
		{
			get { return NotImplemented.ReturnInt("IdleView", false); }
		}

		[XmlIgnore]
		public bool IgnoreLighting
		{
			get { return NotImplemented.ReturnBool("IgnoreLighting", false); }
			set { NotImplemented.ReturnVoid("IgnoreLighting", false); }
		}

		[XmlIgnore]
		public int[] InventoryQuantity
		{
			get { return NotImplemented.ReturnGeneric<int[]>("InventoryQuantity", false); }
			set { NotImplemented.ReturnVoid("InventoryQuantity", false); }
		}

		[XmlIgnore]
		public int Loop
		{
			get
			{
				// An explicit loop set by script takes priority over the displayed animation's
				// loop.
				if (LoopNoExplicit >= 0)
					return LoopNoExplicit;

				if (CurrentDisplay == null)
					return -1;

				return CurrentDisplay.LoopNo;
			}
			set
			{
				LoopNoExplicit = value;

				if (CurrentDisplay == null)
					return;

				if (viewWalk == null)
					return;

				// The loop must index the walk view's loop list; a loop with no matching animation
				// shows a null animation.
				ViewAnim viewAnim = viewWalk.ViewAnims[LoopNoExplicit];
				CustomAnim customAnim = GetCustomAnim(viewAnim.customAnimID);
				CurrentDisplay.SetCurrentViewAndAnim(viewWalk, customAnim);
				UpdateStandardCustomAnimFrame(false);
				performingCustomAnim = false;
			}
		}

		[XmlIgnore]
		public bool MovementLinkedToAnimation
		{
			get { return NotImplemented.ReturnBool("MovementLinkedToAnimation", false); }
			set { NotImplemented.ReturnVoid("MovementLinkedToAnimation", false); }
		}

		[XmlIgnore]
		public bool Moving
		{
			get { return Walking; }
		}

		[XmlIgnore]
		public int NormalView
		{
			get { return NotImplemented.ReturnInt("NormalView", false); }
		}

		[XmlIgnore]
		public int Room
		{
			get
			{
				Room room = Game1.GC.GETRoom(inRoom);

				if (room == null)
					return -1;

				return room.IntIndex;
			}
			set { NotImplemented.ReturnVoid("Object-Room-Set", false); }
		}

		[XmlIgnore]
		public bool ScaleMoveSpeed
		{
			get { return NotImplemented.ReturnBool("ScaleMoveSpeed", false); }
			set { NotImplemented.ReturnVoid("ScaleMoveSpeed", false); }
		}

		[XmlIgnore]
		public bool ScaleVolume
		{
			get { return NotImplemented.ReturnBool("ScaleVolume", false); }
			set { NotImplemented.ReturnBool("ScaleVolume", false); }
		}

		[XmlIgnore]
		public int SpeakingFrame
		{
			get { return NotImplemented.ReturnInt("SpeakingFrame", false); }
		}

		[XmlIgnore]
		public int SpeechAnimationDelay
		{
			get { return NotImplemented.ReturnInt("SpeechAnimationDelay", false); }
			set { NotImplemented.ReturnVoid("SpeechAnimationDelay", false); }
		}

		[XmlIgnore]
		public int SpeechColor
		{
			get { return NotImplemented.ReturnInt("SpeechColor", false); }
			set { NotImplemented.ReturnVoid("SpeechColor", false); }
		}

		[XmlIgnore]
		public int SpeechView
		{
			get { return NotImplemented.ReturnInt("SpeechView", false); }
			set
			{
				viewTalkID = GetViewIDFromIntID(value);
				SetBasicAnimParams();
			}
		}

		[XmlIgnore]
		public int ThinkView
		{
			get { return NotImplemented.ReturnInt("ThinkView", false); }
			set { NotImplemented.ReturnVoid("ThinkView", false); }
		}

		[XmlIgnore]
		public int Transparency
		{
			get
			{
				// Transparency is the inverse of opacity. For example, alpha 255 gives 0 and
				// Transparency 25 gives 75 % opacity. The absolute value folds values above 100
				// back; for example, 120 gives 20.
				int transparency = Game1.Scale255to100((byte)colourAlpha);
				transparency = 100 - transparency;
				return transparency;
			}
			set
			{
				int transparency = value;
				transparency = 100 - transparency;
				transparency = Math.Abs(transparency);
				colourAlpha = Game1.Scale100to255(transparency);
			}
		}

		[XmlIgnore]
		public bool TurnBeforeWalking
		{
			get { return NotImplemented.ReturnBool("TurnBeforeWalking", false); }
			set { NotImplemented.ReturnVoid("TurnBeforeWalking", false); }
		}

		[XmlIgnore]
		public int View
		{
			get { return NotImplemented.ReturnInt("View", false); }
		}

		[XmlIgnore]
		public int WalkSpeedX
		{
			get
			{
				NotImplemented.ReturnInt("WalkSpeedX(splitX,Y)", false);
				return (int)walkSpeed;
			}
		}

		[XmlIgnore]
		public int WalkSpeedY
		{
			get
			{
				NotImplemented.ReturnInt("WalkSpeedX(splitX,Y)", false);
				return (int)walkSpeed;
			}
		}

		[XmlIgnore]
		public int z
		{
			get { return NotImplemented.ReturnInt("z", false); }
			set { NotImplemented.ReturnVoid("z", false); }
		}

		#endregion

		#region GObject

		#region GObject Methods

		/// <summary>
		/// The player's room is compared before and after the switch, so the new player's room is
		/// loaded only when it differs.
		/// </summary>
		public void SetAsPlayer()
		{
			string playerRoomID = string.Empty;

			if (Game1.PLAYER != null)
				playerRoomID = Game1.PLAYER.inRoom;

			Game1.GC.RemovePlayer();
			isPlayer = true;
			Game1.GR.ChangePlayer(id);
			Game1.GR.ResetGlobalStatics();

			string playerCurrentRoomID = string.Empty;

			if (Game1.PLAYER != null)
				playerCurrentRoomID = Game1.PLAYER.inRoom;

			if (playerCurrentRoomID != playerRoomID)
			{
				Game1.GR.ChangeRoom1(playerCurrentRoomID, false, false);
			}
		}

		/// <summary>
		/// Changes the player character's room
		/// </summary>
		/// <param name="room"></param>
		/// <param name="newX"></param>
		/// <param name="newY"></param>
		public void ChangeRoom(int room, int newX = NoIntValue, int newY = NoIntValue)
		{
			Room targetRoom = Game1.GC.GETRoom(room);
						
			if (targetRoom == null)
				return;

			// NoIntValue marks an argument that was not given; that coordinate is kept.
			// The x and y setters convert script coordinates to room pixels themselves.
			if (newX != NoIntValue)
				x = newX;

			if (newY != NoIntValue)
				y = newY;

			inRoom = targetRoom.id;

			// Only the player's move loads the room on screen.
			if (isPlayer == true)
				Game1.GR.ChangeRoom1(inRoom, false, false);

			if (Game1.CURRENT_ROOM != null)
				Game1.GR.ResetRoomStatics(Game1.CURRENT_ROOM.id);
		}

		/// <summary>
		/// Stops the object
		/// </summary>
		public void StopMoving()
		{
			StandStill();

			if (Game1.GR.useCSharpScripts)
			{
				ResumeBlockingScript();
			}
		}

		/// <summary>
		/// Makes the player character walk to the given co-ordinates. The player remains in the current inRoom.
		/// The blockingStyle parameter will determine how this action interacts with other scripts. You may
		/// also specify where the character must be walking.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="blockingStyle"></param>
		/// <param name="walkWhere"></param>
		public void Walk(int x, int y, BlockingStyle blockingStyle = BlockingStyle.eBlock, WalkWhere walkWhere = WalkWhere.eWalkableAreas)
		{
			IWalkOrIMove(true, x, y, 0.0f, blockingStyle, walkWhere);
		}

		/// <summary>
		/// Makes the player character walk directly to the given co-ordinates. The player remains in the current inRoom.
		/// The blockingStyle parameter will determine how this action interacts with other scripts. You may
		/// also specify where the character must be walking. This function is the same as Walk() but doesn't
		/// attempt to find a path to the target specified, so the character may walk through walk-behind areas
		/// or off the edge of the walkable area if used incorrectly.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="blockingStyle"></param>
		/// <param name="walkWhere"></param>
		public void Move(int x, int y, BlockingStyle blockingStyle = BlockingStyle.eBlock, WalkWhere walkWhere = WalkWhere.eWalkableAreas)
		{
			IWalkOrIMove(false, x, y, 0.0f, blockingStyle, walkWhere);
		}

		/// <summary>
		/// Script coordinates are converted to room pixels, so half-size games pass half values.
		/// WalkWhere.eAnywhere skips pathfinding.
		/// </summary>
		private void IWalkOrIMove(bool useWalkingAnimation, int x, int y, float optionalWalkSpeed, BlockingStyle blockingStyle = BlockingStyle.eBlock, WalkWhere walkWhere = WalkWhere.eWalkableAreas)
		{
			bool walkAnywhere = false;

			if (walkWhere == WalkWhere.eAnywhere)
			{
				walkAnywhere = true;
			}

			float xNew = GetScriptingCoOrd(x);
			float yNew = GetScriptingCoOrd(y);

			Vector2 dest = new Vector2(xNew, yNew);
			InitWalkOrMove(dest, 0.0f, string.Empty, useWalkingAnimation, optionalWalkSpeed, walkAnywhere);

			// Whether the script waits is decided after the action starts, so the waiting script
			// is resumed when the walk ends.
			CSScriptStatusUtil.BlockOrNot(blockingStyle, ref BlockingScript);
		}

		/// <summary>
		/// Displays a speech message above this character's head. The function will block the script until the message
		/// has finished. Set the blockingStyle parameter to NonBlocking to prevent this - but keep in mind that non-blocking
		/// messages may clobber each other if a script is not designed to wait for the message to finish first. You
		/// may optionally use meta-character parameters in the dialogue
		/// </summary>
		/// <param name="dialogue"></param>
		/// <param name="arg1"></param>
		public void Say(string dialogue, object arg1)
		{
			dialogue = Game1.FormatString(dialogue, arg1, null, null, null, null);
			Say(dialogue);
		}

		/// <summary>
		/// Displays a speech message above this character's head. The function will block the script until the message
		/// has finished. Set the blockingStyle parameter to NonBlocking to prevent this - but keep in mind that non-blocking
		/// messages may clobber each other if a script is not designed to wait for the message to finish first. You
		/// may optionally use meta-character parameters in the dialogue
		/// </summary>
		/// <param name="dialogue"></param>
		public void Say(string dialogue)
		{
			InitTalking(dialogue, 0.0f, null);
			CSScriptStatusUtil.Block(ref BlockingScript);
		}

		/// <summary>
		/// Displays a speech message at the specified point on the screen. The function will block the script unless
		/// blockingStyle is set to Blocking. You may optionally use meta-character parameters in the dialogue.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="width"></param>
		/// <param name="message"></param>
		public void SayAt(int x, int y, int width, string message)
		{
			InitTalkingAt(message, 0.0f, null, x, y, width);
			// This waits on the script currently running rather than on one set by this object.
			BlockingScript = Game1.GR.csScript.CurrentBlockingScript;
			CSScriptStatusUtil.Block(ref BlockingScript);
		}

		/// <summary>
		/// Adds the given inventory item to the player's inventory. If the player GUI-s are displayed then
		/// the new inventory item will appear. The item may optionally be added at addAtIndex. if so, it will be added before
		/// the point specified in the index location.
		/// </summary>
		/// <param name="item"></param>
		/// <param name="addAtIndex"></param>
		public void AddInventory(IInventoryItem item, int addAtIndex = NoIntValue)
		{
			// Only GObject items are accepted, and an item already held (matched with StrEquals)
			// is ignored. An index up to and including the current count inserts there; the
			// sentinel or a larger index appends.
			GObject itemObject = item as GObject;

			if (itemObject == null)
				return;

			foreach (string inventoryID in inventory)
			{
				if (inventoryID.StrEquals(itemObject.id))
					return;
			}

			if (addAtIndex != NoIntValue && addAtIndex <= inventory.Count)
				inventory.Insert(addAtIndex, itemObject.id);
			else
				inventory.Add(itemObject.id);

			Game1.GR.SetUpInventory();
		}

		/// <summary>
		/// Adds an extra point to the character's walking path (the sequence of points it is currently walking
		/// along). The character will first walk to the original destination, then
		/// end-up walking to the point specified and then stop at the new destination. This means that
		/// points may only be added if the character is actually walking, and will not stop the character
		/// as it moves off to the point specified. If you want to walk the character to a new destination you
		/// should therefore use Walk (or StopWalking and then WalkStraight to bypass pathfiding). To clear
		/// all extra waypoints and just walk to the final destination again you can just call Walk again with
		/// the same destination values.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		public void AddWaypoint(int x, int y)
		{
			NotImplemented.ReturnVoid("AddWaypoint", false);
		}

		/// <summary>
		/// Makes the character start performing the given animation loop.You may optionally play the animation in reverse.
		/// The script can either block (BlockingStyle.eBlock) for the length of the animation or continue straight away (BlockingStyle.eNoBlock).
		/// </summary>
		/// <param name="loop"></param>
		/// <param name="delay"></param>
		/// <param name="repeatStyle"></param>
		/// <param name="blockStyle"></param>
		/// <param name="direction"></param>
		public void Animate(int loop, int delay, RepeatStyle repeatStyle = RepeatStyle.eOnce, BlockingStyle blockStyle = BlockingStyle.eNoBlock, AnimationDirection direction = AnimationDirection.eForwards)
		{
			// Get Custom Anim ID from loop
			string customAnimID = string.Empty;
			// A loop outside the walk view's loop list leaves the animation id empty.
			GView view = viewWalk;

			if (view != null && loop >= 0 && loop < view.ViewAnims.Count)
			{
				customAnimID = view.ViewAnims[loop].customAnimID;
			}

			bool loopAnim = false;
			if (repeatStyle == RepeatStyle.eRepeat)
			{
				loopAnim = true;
			}

			bool backwards = false;
			if (direction == AnimationDirection.eBackwards)
			{
				backwards = true;
			}

			SetupNewCustomAnim(view, customAnimID, delay, loopAnim, backwards);
			// The first frame is shown at once. Update then advances the animation each time
			// fCustomAnim expires.
			performingCustomAnim = true;
			UpdatePerformCustomAnimFrame();

			CSScriptStatusUtil.BlockOrNot(blockStyle, ref BlockingScript);
		}

		/// <summary>
		/// Instantly changes the character to the given room. In the new room this character
		/// will be standing on the walkable area specified by the position parameter. You can
		/// change character to room now only for the player character; for other characters you
		/// must call NPC room-changing now.
		/// </summary>
		/// <param name="room"></param>
		/// <param name="position"></param>
		public void ChangeRoomAutoPosition(int room, int position = 0)
		{
			NotImplemented.ReturnVoid("ChangeRoomAutoPosition", false);
		}

		public void ChangeView(int view)
		{
			viewWalkID = GetViewIDFromIntID(view);
			SetBasicAnimParams();
		}

		private string GetViewIDFromIntID(int viewNumber)
		{
			GView view = Views.FirstOrDefault(v => v.intID == viewNumber);

			if (view != null)
				return view.id;

			return string.Empty;
		}

		/// <summary>
		/// Instantaneously turns the character to face the specified character. If blockingStyle
		/// is BlockingStyle.eBlock (default) then the script will be blocked until the character has
		/// finished turning.
		/// </summary>
		/// <param name="character"></param>
		/// <param name="blockingStyle"></param>
		public void FaceCharacter(ICharacter character, BlockingStyle blockingStyle = BlockingStyle.eNoBlock)
		{
			NotImplemented.ReturnVoid("FaceCharacter(blocking)", true);
			GObject target = character as GObject;

			if (target == null)
				return;

			Face(target.Position);
			StandStill();
		}

		/// <summary>
		/// Instantaneously turns the character to face the specified position. If blockingStyle
		/// is BlockingStyle.eBlock (default) then the script will be blocked until the character has
		/// finished turning.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="blockingStyle"></param>
		public void FaceLocation(int x, int y, BlockingStyle blockingStyle = BlockingStyle.eNoBlock)
		{
			NotImplemented.ReturnVoid("FaceLocation(blocking)", true);
			Face(new Vector2(Game1.AdjustCoordinateUp(x), Game1.AdjustCoordinateUp(y)));
			StandStill();
		}

		/// <summary>
		/// Instantaneously turns the character to face the specified object. If blockingStyle
		/// is Script.BLOCKING then the script will be blocked until the character has
		/// finished turning.
		/// </summary>
		/// <param name="objectToFace"></param>
		/// <param name="blockingStyle"></param>
		public void FaceObject(IObject objectToFace, BlockingStyle blockingStyle = BlockingStyle.eNoBlock)
		{
			NotImplemented.ReturnVoid("FaceCharacter(blocking)", true);
			GObject target = objectToFace as GObject;

			if (target == null)
				return;

			Face(target.Position);
			StandStill();
		}

		/// <summary>
		/// Turns on character following for this character. The character will automatically
		/// follow the specified character. The character will try to position distFormLeader pixels
		/// away from character, and will walk around them in any direction. Because the character
		/// will use pathfinding it will follow character even if they leave the current room.
		/// eagerness is a percent value between 0 and 100; setting the eagerness to 100% will make the
		/// character walk directly towards the specified character even if they are walking
		/// across grass or some other hazard.The range argument lets you specify that the character
		/// should only follow if they are close to the leader - if zero (the default) then the
		/// character always follows no matter how far away they are.To turn character following off you
		/// can call FollowCharacter(-1).
		/// </summary>
		/// <param name="character"></param>
		/// <param name="dist"></param>
		/// <param name="eagerness"></param>
		public void FollowCharacter(ICharacter character, int dist = 10, int eagerness = 97)
		{
			NotImplemented.ReturnVoid("FollowCharacter", false);
		}

		/// <summary>
		/// The property identifier can be any string you like that uniquely reflects the
		/// text. The empty string is a valid property name. The value will be copied
		/// into the specified buffer, and if it is longer than this buffer
		/// the string will be truncated to fit it.
		/// </summary>
		/// <param name="property"></param>
		/// <param name="buffer"></param>
		/// <returns></returns>
		public void GetPropertyText(string property, string buffer)
		{
			NotImplemented.ReturnVoid("GetPropertyText", false);
		}

		/// <summary>
		/// Determines whether the specified inventory item number is in this character's inventory.
		/// Can be specified either by the item object or its ID string.
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public bool HasInventory(IInventoryItem item)
		{
			return NotImplemented.ReturnBool("HasInventory", false);
		}

		/// <summary>
		/// Determines of this character is colliding with the specified character.
		/// </summary>
		/// <param name="character"></param>
		/// <returns></returns>
		public bool IsCollidingWithChar(ICharacter character)
		{
			return NotImplemented.ReturnBool("IsCollidingWithChar", false);
		}

		/// <summary>
		/// Changes the view that this character uses. Views are specified in the editor.
		/// Array's start at 0, so the first animation loop in a view has an
		/// index 0, the second, an index of 1 and so on. lockView will attempt
		/// to choose correct views for left, right, up and down animations automatically.
		/// </summary>
		/// <param name="view"></param>
		public void LockView(int view)
		{
			NotImplemented.ReturnVoid("LockView", false);
		}

		/// <summary>
		/// Changes the view that this character uses. Alignment
		/// can be Alignment.Left, Alignment.Center or Alignment.Right. Center horizontally aligns the
		/// current display frame and view against the character's existing position. Left aligns the
		/// left-most frames of both the current and new view. Right does the same but aligns the
		/// right-most frames. This allows you to synchronise sprites for views where the difference
		/// in width is greater than 1 pixel (the maximum amount that the AGS engine will
		/// synchronize automatically if you use IDLE or SPEAK).
		/// </summary>
		/// <param name="view"></param>
		/// <param name="loop"></param>
		/// <param name="alignment"></param>
		public void LockViewAligned(int view, int loop, Alignment alignment)
		{
			NotImplemented.ReturnVoid("LockViewAligned", false);
		}

		/// <summary>
		/// Changes the view that this character uses but also specifies animation loop and frame.
		/// Indices start at 0, so the first animation loop in a view has an
		/// index 0, the second, an index of 1 and so on.
		/// </summary>
		/// <param name="view"></param>
		/// <param name="loop"></param>
		/// <param name="frame"></param>
		public void LockViewFrame(int view, int loop, int frame)
		{
			NotImplemented.ReturnVoid("LockViewFrame", false);
		}

		/// <summary>
		/// Changes the view that this character uses but also specifies special x and y
		/// pixel offsets that will synchronise this view with the character's current
		/// view - this is so that you can switch between two sprites that would not
		/// normally match up while animating. Views are specified in the editor.
		/// Array's start at 0, so the first animation loop in a view has an
		/// index 0, the second, an index of 1 and so on.
		/// </summary>
		/// <param name="view"></param>
		/// <param name="xOffset"></param>
		/// <param name="yOffset"></param>
		public void LockViewOffset(int view, int xOffset, int yOffset)
		{
			NotImplemented.ReturnVoid("LockViewOffset", false);
		}

		/// <summary>
		/// Removes the specified item from the player's inventory, and if the GUI-s are
		/// visible then also removes it from the GUI.
		/// </summary>
		/// <param name="item"></param>
		public void LoseInventory(IInventoryItem item)
		{
			GObject itemObject = item as GObject;

			// Removes every matching entry, walking backwards so that removals do not skip
			// entries.
			for (int i = inventory.Count - 1; i >= 0; i--)
			{
				string invID = inventory[i];

				if (invID.StrEquals(itemObject.id))
				{
					inventory.RemoveAt(i);
				}
			}
			Game1.GR.SetUpInventory();
		}

		/// <summary>
		/// Moves the character towards the nearest walkable area that they can access. The nearest
		/// area is the nearest predefined location on the room's post - scaling walkable area.
		/// </summary>
		public void PlaceOnWalkableArea()
		{
			NotImplemented.ReturnVoid("PlaceOnWalkableArea", false);
		}

		/// <summary>
		/// Removes the color tint from this character. Has no effect if the character is not tinted.
		/// </summary>
		public void RemoveTint()
		{
			NotImplemented.ReturnVoid("RemoveTint", false);
		}

		/// <summary>
		/// Call this function from within redefinable core Functions: GetLocationName(x, y, locationstring) and
		/// GetLocationType(x, y)to force the current location to change to be character. For
		/// example, if the object click processing code calls RunInteraction(eModeTalkto), then this
		/// function will return eLocationObject and eLocationObject so that the hotspot text is
		/// changed to "seagull" and the default click action is to talk to it. This function is
		/// designed to save you work if you want the mouse cursor to behave differently over
		/// certain locations in the room.
		/// </summary>
		/// <param name="cursorMode"></param>
		public void RunInteraction(string cursorMode)
		{
			NotImplemented.ReturnVoid("RunInteraction", false);
		}

		/// <summary>
		/// Displays a message that animates across the background of the room.
		/// A background animation is a message that scrolls or describes a picture in the
		/// background. It is not a speech message so will not block the script. Usually they
		/// are initiated from a repeatedly_execute() call in room.crm, which checks if the player
		/// is at a certain spot in the room.Be careful not to repeatedly call a background animation
		/// or several instances of the message will bleed over each other.
		/// </summary>
		/// <param name="message"></param>
		/// <returns></returns>
		public IOverlay SayBackground(string message)
		{
			return NotImplemented.ReturnGeneric<IOverlay>("SayBackground", false);
		}

		/// <summary>
		/// If the character is standing still (or falling over), the specified view is
		/// used for its idle display, if it exists. If CharacterName.IdleView = -1, the game will
		/// default back to its normal idling views. For example, you might specify an idleview
		/// where the character smokes a pipe, or fool around with a cigarette lighter. Furthermore, any
		/// animation delay set with SetIdleView will gradually count down with the character
		/// standing still. Once the specified amount of time has passed, the idling view will be
		/// played until the character moves, or speaks. When the character moves or speaks,
		/// the idle animation will be removed again, and the next animation loop (walking,
		/// talking) will be used.
		/// </summary>
		/// <param name="view"></param>
		/// <param name="delay"></param>
		public void SetIdleView(int view, int delay)
		{
			NotImplemented.ReturnVoid("SetIdleView", false);
		}

		/// <summary>
		/// Changes the speed that this character walks at when using the Walk function.
		/// The higher the value the faster they move.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		public void SetWalkSpeed(int x, int y)
		{
			// Only the x speed is used; both axes share walkSpeed.
			walkSpeed = x;
			NotImplemented.ReturnVoid("SetWalkSpeed(Split:x,y)", false);
		}

		/// <summary>
		/// This function shows a message above the character's head with a thought bubble around it. It will
		/// wait for a key or mouse button to be pressed before continuing. You can set up novel
		/// descriptions of specific objects using the Think(message) function in the
		/// interaction editor.
		/// </summary>
		/// <param name="message"></param>
		public void Think(string message)
		{
			NotImplemented.ReturnVoid("Think", false);
		}

		/// <summary>
		/// Unlocks a view so that it automatically switches back with the ordering IDLE, SPEAK, MOVE.
		/// If the character is idle and started speaking, it uses the talking view, instead of the idle view.
		/// </summary>
		public void UnlockView()
		{
			NotImplemented.ReturnVoid("UnlockView", false);
		}
		
		/// <summary>
		/// Causes the player character to walk in a straight line to the specified point, without
		/// walking around walk - behind areas.The script will continue immediately, no
		/// matter what the blockingStyle specified.This function is mostly useful for pathfinding
		/// by the use of scripts, whereas Walk is used for the standard game.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="blockingStyle"></param>
		public void WalkStraight(int x, int y, BlockingStyle blockingStyle = BlockingStyle.eBlock)
		{
			NotImplemented.ReturnVoid("WalkStraight", false);
		}

		#endregion
		
		#region Gobject Properties
		[ProtoMember(4001)]
		public bool Enabled
		{
			get { return isEnabled; }
			set { isEnabled = value; }
		}

		public int WalkToX
		{
			get { return wx; }
		}

		public int WalkToY
		{
			get { return wy; }
		}

		[ProtoMember(4002)]
		public int CursorGraphic
		{
			get { return NotImplemented.ReturnInt("CursorGraphic", false); }
			set { NotImplemented.ReturnVoid("CursorGraphic", false); }
		}

		#endregion

		/// <summary>
		/// Call this function from within the redefinable core function GetLocationType(x,y).It
		/// determines whether there is a hotspot here of the specified mouse mode.You can use it to
		/// draw different things over the character so that it looks different when the player's
		/// mouse hovers over it. An example of this usage is the "X" that appears when the player is
		/// not in actual mode over a door.
		/// </summary>
		/// <param name="cursorMode"></param>
		/// <returns></returns>
		public int IsInteractionAvailable(string cursorMode)
		{
			return NotImplemented.ReturnInt("IsInteractionAvailable", false);
		}

		#endregion

		#region Framework

		#region Static Functions

		/// <summary>
		/// Does the scripting need to be readjusted because we're using half-size coords?
		/// </summary>
		/// <param name="coord"></param>
		/// <returns></returns>
		public static int GetScriptingCoOrd(int coord)
		{
			return AdjustCoordinateUp(coord);
		}

		/// <summary>
		/// Converts a coordinate when using half-sized rooms
		/// </summary>
		/// <param name="coord"></param>
		/// <returns></returns>
		public static int AdjustCoordinateUp(int coord)
		{
			// Half-size mode doubles script coordinates into room pixels. For example, 150 becomes
			// 300.
			if (XNAGame.GS.useHalfSizeCoords == false)
				return coord;

			return coord * 2;
		}

		/// <summary>
		/// Converts a coordinate when using half-sized rooms
		/// </summary>
		/// <param name="coord"></param>
		/// <returns></returns>
		public static int AdjustCoordinateDown(int coord)
		{
			if (XNAGame.GS.useHalfSizeCoords == false)
				return coord;

			// Halving is integer division, so odd room pixels round down.
			return coord / 2;
		}

		#endregion

		#region Voice & Text

		public string VoiceID
		{
			get
			{
				// Computed once and cached. A leading "c" is dropped, then at most four characters
				// are kept. For example, "cGuard" gives "Guar" and "cBob" gives "Bob".
				if (String.IsNullOrEmpty(_voiceID) == true)
				{
					int length = 4;
					string baseID = id;

					if (baseID.StartsWith("c"))
					{
						baseID = baseID.Substring(1);
					}

					if (baseID.Length < 4)
					{
						length = baseID.Length;
					}

					_voiceID = baseID.Substring(0, length);
				}
				return _voiceID;
			}
		}

		public string GetVoiceID(int num)
		{
			// Pads the line number to four digits. For example, 7 gives "0007".
			return VoiceID + num.ToString("0000");
		}

		public string GetVoiceIDUnformatted(int num)
		{
			return VoiceID + num.ToString();
		}

		/// <summary>
		/// For walk, this returns true only when the view actually changed. For talk, it always
		/// returns false, even after switching the view.
		/// </summary>
		public bool SetView(ViewType viewType, string viewID)
		{
			switch (viewType)
			{
				case ViewType.walk:
					if (viewWalk != null)
					{
						if (viewWalk.id == viewID)
						{
							return false;
						}
					}
					viewWalk = GetView(viewID);
					return true;

				case ViewType.talk:
					if (viewTalk != null)
					{
						if (viewTalk.id == viewID)
						{
							return false;
						}
					}
					viewTalk = GetView(viewID);
					break;
			}
			return false;
		}

		public GView GetView(string viewID)
		{
			if (string.IsNullOrEmpty(viewID))
				return null;

			return GetView(GetViewIndex(viewID));
		}

		public GView GetView(int num)
		{
			// Out-of-range indices, including -1 from a failed id lookup, give null.
			if (num >= Views.Length || num < 0)
			{
				return null;
			}
			return Views[num];
		}

		public enum ViewType
		{
			walk = 0,
			talk = 1
		}

		/// <summary>
		/// The walk and talk views are reloaded from their ids. The still-frame indices and display
		/// are rebuilt only when a view changed or no animation is shown yet.
		/// </summary>
		public void SetBasicAnimParams()
		{
			if (id == "cFadi")
				System.Console.Write(string.Empty);

			bool walkViewChanged = SetView(ViewType.walk, viewWalkID);
			bool talkViewChanged = SetView(ViewType.talk, viewTalkID);

			if ((talkViewChanged == false) && (walkViewChanged == false) && CurrentDisplay != null && CurrentDisplay.Anim != null)
			{
				return;
			}

			if (viewWalk != null)
			{
				AF_BodyStandStillLeft = getTagIndex(viewWalk.stillFrameLeft);
				AF_BodyStandStillRight = getTagIndex(viewWalk.stillFrameRight);
				AF_BodyStandStillDown = getTagIndex(viewWalk.stillFrameDown);
				AF_BodyStandStillUp = getTagIndex(viewWalk.stillFrameUp);
			}

			// A zero walking speed falls back to 9, and the current speed falls back to the
			// walking speed.
			if (walkSpeed == 0)
			{
				walkSpeed = 9;
			}
			if (currentMoveSpeed == 0)
			{
				currentMoveSpeed = walkSpeed;
			}


			// The first display is a one-frame animation showing the still frame for the current
			// facing.
			if (CurrentDisplay == null)
			{
				CurrentDisplay = new CurrentDisplay();

				if (id.ToUpper() == "CCLERIC")
				{
					Console.Write(viewWalk.ToString());
				}
				int stillFrameIndex = 0;
				bool flip = false;
				if (viewWalk != null)
				{
					switch (Direction)
					{

						case direction.Down:
							stillFrameIndex = GetAnimIndex(viewWalk.stillFrameDown);
							flip = viewWalk.stillFlippedDown;
							break;
						case direction.Up:
							stillFrameIndex = GetAnimIndex(viewWalk.stillFrameUp);
							flip = viewWalk.stillFlippedUp;
							break;
						case direction.Left:
							stillFrameIndex = GetAnimIndex(viewWalk.stillFrameLeft);
							flip = viewWalk.stillFlippedLeft;
							break;
						case direction.Right:
							stillFrameIndex = GetAnimIndex(viewWalk.stillFrameRight);
							flip = viewWalk.stillFlippedRight;
							break;
					}
				}

				CurrentDisplay.SetCurrentViewAndAnim(viewWalk, CreateSingleFrameCustomAnim(stillFrameIndex, flip));
				UpdateStandardCustomAnimFrame();
			}
		}

		/// <summary>
		/// Returns the last frame with this tag, whereas GetAnimIndex returns the first; the two
		/// differ only when tags are duplicated.
		/// </summary>
		public int getTagIndex(string tag)
		{
			int lastIndex = -1;
			int index = 0;
			foreach (AnimFrame frame in Anims)
			{
				if (tag == frame.tag)
				{
					lastIndex = index;
				}
				index++;
			}
			return lastIndex;
		}


		[ProtoMember(3044)]
		public int BodyAnimNum
		{
			get { return _bodyAnimNum; }
			set
			{
				// The offsets and source rectangle are cached only for an index inside Anims. A
				// negative or too-large index is stored but keeps the previous cached frame, and
				// the draw code uses that cache.
				_bodyAnimNum = value;
				if (Anims != null)
				{
					if (_bodyAnimNum >= 0 && _bodyAnimNum < Anims.Count)
					{
						// hasMoved makes the next update refresh the selection box for the new
						// frame.
						hasMoved = true;
						_xoffbody = Anims[_bodyAnimNum].xoff;
						_xoff2body = Anims[_bodyAnimNum].GetXOffset2();
						_yoffbody = Anims[_bodyAnimNum].yoff;
						_bodyRect = new Rectangle(
						Anims[_bodyAnimNum].x1,
						Anims[_bodyAnimNum].y1,
						Anims[_bodyAnimNum].x2,
						Anims[_bodyAnimNum].y2);
					}
				}
			}
		}

		public void SetupNewCustomAnim(GView view, string customAnimID)
		{
			SetupNewCustomAnim(view, customAnimID, 0, false, false);
		}

		/// <summary>
		/// Any running performed animation is stopped. The new animation starts at step 0, or at
		/// its last step when played backwards. An unknown id leaves the display untouched.
		/// </summary>
		public void SetupNewCustomAnim(GView view, string customAnimID, float additionalFrameDelay, bool loop, bool backwards)
		{
			if (string.IsNullOrEmpty(customAnimID))
				Console.Write(string.Empty);

			CustomAnim customanim = GetCustomAnim(customAnimID);

			if (customanim == null)
			{
				return;
			}

			performingCustomAnim = false;
			CurrentDisplay.SetCurrentViewAndAnim(view, customanim);
			CurrentDisplay.StepPosition = 0;
			CurrentDisplay.AdditionalFrameDelay = additionalFrameDelay;
			CurrentDisplay.Loop = loop;
			CurrentDisplay.Backwards = backwards;

			if (backwards)
			{
				CurrentDisplay.StepPosition = CurrentDisplay.Anim.Steps.Count - 1;
			}

			if (CurrentDisplay.Anim != null)
			{
				// Step sounds are loaded up front so that playing them per step does not load
				// mid-animation.
				foreach (CustomAnimStep thisStep in CurrentDisplay.Anim.Steps)
				{
					if (thisStep.sound != null && thisStep.sound != string.Empty)
					{
						Game1.GR.LoadSound(thisStep.sound);
					}
				}
			}

			UpdateStandardCustomAnimFrame();
		}

		private void PlayCustomAnimStepSound()
		{
			if (CurrentDisplay.Anim == null)
				return;

			if (CurrentDisplay.Anim.Steps.Count == 0)
				return;

			if (CurrentDisplay.StepPosition < CurrentDisplay.Anim.Steps.Count)
			{
				string sound = CurrentDisplay.Anim.Steps[CurrentDisplay.StepPosition].sound;

				if (sound != null && sound != String.Empty)
				{
					Game1.GR.PlaySound(sound, 1f, false);
				}
			}
		}

		public void UpdateStandardCustomAnimFrame(bool playSound = true)
		{
			if (CurrentDisplay.Anim == null)
				return;

			// Standard animations wrap back to the first step when advanced past the last one.
			if (CurrentDisplay.StepPosition >= CurrentDisplay.Anim.Steps.Count)
			{
				CurrentDisplay.StepPosition = 0;
			}
			BodyAnimNum = GetAnimFrameNumberFromCustomAnim(CurrentDisplay.Anim, CurrentDisplay.StepPosition);

			if (playSound)
				PlayCustomAnimStepSound();
		}

		public void UpdatePerformCustomAnimFrame()
		{
			if (CurrentDisplay.Anim == null)
				return;

			// Backwards playback finishes once StepPosition drops below 0; forwards playback
			// finishes once it reaches the step count.
			if (CurrentDisplay.Backwards)
			{
				if (CurrentDisplay.StepPosition >= 0)
				{
					BodyAnimNum = GetAnimFrameNumberFromCustomAnim(CurrentDisplay.Anim, CurrentDisplay.StepPosition);

					// The next step is due after its own pause plus the extra delay given to
					// Animate, converted through GetDelayInSeconds.
					PlayCustomAnimStepSound();
					fCustomAnim = Game1.GR.GetDelayInSeconds(CurrentDisplay.Anim.Steps[CurrentDisplay.StepPosition].pauseLength + CurrentDisplay.AdditionalFrameDelay);
				}
				else
				{
					FinishPerformAnim();
				}
			}
			else
			{
				if (CurrentDisplay.StepPosition < CurrentDisplay.Anim.Steps.Count)
				{
					BodyAnimNum = GetAnimFrameNumberFromCustomAnim(CurrentDisplay.Anim, CurrentDisplay.StepPosition);

					PlayCustomAnimStepSound();
					fCustomAnim = Game1.GR.GetDelayInSeconds(CurrentDisplay.Anim.Steps[CurrentDisplay.StepPosition].pauseLength + CurrentDisplay.AdditionalFrameDelay);
				}
				else
				{
					FinishPerformAnim();
				}
			}
		}

		public void FinishPerformAnim()
		{
			// A looping animation restarts from its first step, or its last step when backwards.
			// Otherwise the animation holds its final frame, and the waiting script is resumed.
			if (CurrentDisplay.Loop)
			{
				if (id == "cGuard")
				{
					Console.Write(string.Empty);
				}

				if (CurrentDisplay.Backwards)
				{
					CurrentDisplay.StepPosition = CurrentDisplay.Anim.Steps.Count - 1;
				}
				else
				{
					CurrentDisplay.StepPosition = 0;
				}

				UpdatePerformCustomAnimFrame();
			}
			else
			{
				performingCustomAnim = false;

				if (CurrentDisplay.Backwards)
				{
					CurrentDisplay.StepPosition = 0;
				}
				else
				{
					CurrentDisplay.StepPosition = CurrentDisplay.Anim.Steps.Count - 1;
				}

				if (Game1.GR.useCSharpScripts)
				{
					ResumeBlockingScript();
				}
			}
		}

		/// <summary>
		/// Assumes room means room in this game object -- does not search the entire game
		/// </summary>
		/// <param name="customAnimID"></param>
		/// <returns></returns>
		public CustomAnim GetCustomAnim(string customAnimID)
		{
			int customAnimIndex = GetCustomAnimIndex(customAnimID);

			if (customAnimIndex >= 0)
			{
				return CustomAnims[customAnimIndex];
			}

			return null;
		}

		public int GetAnimFrameNumberFromCustomAnim(CustomAnim ca, int stepNo)
		{
			// An out-of-range step gives -1, which BodyAnimNum stores without changing the cached
			// frame.
			if (stepNo < ca.Steps.Count)
			{
				return GetAnimIndex(ca.Steps[stepNo].animTag);
			}

			return -1;
		}

		public CustomAnim CreateSingleFrameCustomAnim(string animTag, bool flipped)
		{
			return CreateSingleFrameCustomAnim(animTag, flipped, string.Empty);
		}

		public CustomAnim CreateSingleFrameCustomAnim(string animTag, bool flipped, string customAnimID)
		{
			return CreateSingleFrameCustomAnim(getTagIndex(animTag), flipped, customAnimID);
		}

		public CustomAnim CreateSingleFrameCustomAnim(int animIndex, bool flipped)
		{
			return CreateSingleFrameCustomAnim(animIndex, flipped, string.Empty);
		}

		/// <summary>
		/// Returns null when there are no frames or the index is outside Anims, so callers may hand
		/// a null animation to the display.
		/// </summary>
		public CustomAnim CreateSingleFrameCustomAnim(int animIndex, bool flipped, string customAnimID)
		{
			if (Anims.Count <= 0)
				return null;

			if (animIndex < 0 || animIndex >= Anims.Count)
				return null;

			CustomAnim generatedCA = new CustomAnim();
			generatedCA.id = customAnimID;
			CustomAnimStep caStep = new CustomAnimStep();
			caStep.animTag = Anims[animIndex].tag;
			caStep.flip = flipped;
			generatedCA.Steps.Add(caStep);
			return generatedCA;
		}

		public int GetCurrentViewAnimNumber()
		{
			// The loop number is found by matching the current animation id in the walk view. No
			// view, no animation or no match gives 0.
			if (viewWalk != null && CurrentDisplay.Anim != null)
			{
				string animID = CurrentDisplay.Anim.id;
				int loopNo = 0;
				foreach (ViewAnim vanim in viewWalk.ViewAnims)
				{
					if (vanim.customAnimID == animID)
					{
						return loopNo;
					}
					loopNo++;
				}
			}

			return 0;
		}

		public GView GetCurrentView()
		{
			return null;
		}

		public int GetOnGiveIndex(string ID)
		{
			OnGive[] orderedList = new OnGive[ongivelist.Count];
			ongivelist.CopyTo(orderedList);
			int count = 0;
			foreach (OnGive ongive in orderedList)
			{
				// This overload compares ids exactly, unlike the trimmed, case-insensitive one
				// above.
				if (ongive.objectID == ID)
				{
					return count;
				}
				count++;
			}
			return -1;
		}

		public int GetOnUseIndex(string roomID, string objectID)
		{
			OnUse[] orderedList = new OnUse[onuseslist.Count];
			onuseslist.CopyTo(orderedList);
			int count = 0;
			foreach (OnUse onuse in orderedList)
			{
				if (onuse.objectID == objectID && onuse.roomObjectID == roomID)
				{
					return count;
				}
				count++;
			}
			return -1;
		}

		public OnUse GetOnUse(string otherRoomID, string otherObjectID)
		{
			OnUse[] orderedList = new OnUse[onuseslist.Count];
			onuseslist.CopyTo(orderedList);
			foreach (OnUse onUse in orderedList)
			{
				if (onUse.objectID == otherObjectID && onUse.roomObjectID == otherRoomID)
				{
					return onUse;
				}
			}

			return null;
		}

		public void InitMove(direction dir)
		{
			// Starting to move cancels any explicit loop chosen by script.
			LoopNoExplicit = -1;
			StandingStill = false;
			Direction = dir;
			string animID = string.Empty;
			if (viewWalk != null)
			{
				switch (Direction)
				{
					case direction.Down:
						animID = viewWalk.animDown;
						break;
					case direction.Left:
						animID = viewWalk.animLeft;
						break;
					case direction.Right:
						animID = viewWalk.animRight;
						break;
					case direction.Up:
						animID = viewWalk.animUp;
						break;
				}
			}

			// When moving without the walk animation, the facing still changes but the current
			// frame is kept.
			if (useWalkAnimation)
			{
				SetupNewCustomAnim(viewWalk, animID);
			}
		}

		private void MoveNextStep()
		{
			StandingStill = false;

			if (useWalkAnimation)
			{
				CurrentDisplay.StepPosition++;
				UpdateStandardCustomAnimFrame();
			}
		}

		public void MoveRight(bool directControl)
		{
			MoveNextStep();

			// Only direct control shifts the position here: 9 px horizontally and 3 px vertically
			// per call. Path walking sets the position itself.
			if (directControl)
			{
				Position.X += 9;
			}
		}

		public void MoveLeft(bool directControl)
		{
			MoveNextStep();

			if (directControl)
			{
				Position.X -= 9;
			}
		}

		public void MoveDown(bool directControl)
		{
			MoveNextStep();

			if (directControl)
			{
				Position.Y += 3;
			}
		}

		public void MoveUp(bool directControl)
		{
			MoveNextStep();

			if (directControl)
			{
				Position.Y -= 3;
			}
		}

		public void WalkAndBlock(Vector2 dest)
		{
			InitWalkOrMove(dest, 0.0f, string.Empty, true, 0, false);
			CSScriptStatusUtil.Block(ref BlockingScript);
		}

		public void InitWalkOrMove(Vector2 dest, float pauseLength, string walkingEndDirection, bool useWalkingAnimation, float optionalMoveSpeed, bool walkAnywhere)
		{
			// Any queued steps are dropped, so a new walk replans from the current position.
			hasMoved = true;
			WalkSteps = null;
			Destination = dest;
			fPauseAfterActionLength = Game1.GR.GetDelayInSeconds(pauseLength);
			WalkingEndDirection = walkingEndDirection;

			// InitWalking is set only when starting from rest; redirecting a walk already under
			// way keeps the current animation unless the facing changes.
			if (Walking == false)
			{
				InitWalking = true;
			}

			Walking = true;
			WalkAnywhere = walkAnywhere;
			useWalkAnimation = useWalkingAnimation;

			// A speed of 0 means the character's own walking speed.
			if (optionalMoveSpeed == 0.0f)
			{
				currentMoveSpeed = walkSpeed;
			}
			else
			{
				currentMoveSpeed = optionalMoveSpeed;
			}
		}

		/// <summary>
		/// Picks the next talking frame within [animStart, animEnd], moving through frame pairs.
		/// The input is clamped first; for example, 9 with a range of 0..5 becomes 5. When
		/// fTalkAnimPos runs out, a random pair start is chosen and the timer is reset to 0.3 s.
		/// Output that passes animEnd wraps to animStart.
		/// </summary>
		public int RandomiseTalking(int animStart, int animEnd, int animNum)
		{
			if (animNum < animStart)
			{
				animNum = animStart;
			}

			if (animNum > animEnd)
			{
				animNum = animEnd;
			}

			int loffset = 1;

			// loffset marks which parity counts as the second frame of a pair, relative to whether
			// animStart is odd or even.
			if (animStart % 2 == 1)
			{
				loffset = 0;
			}

			bool OddChange = false; // This was to make the eyes look different every other go

			if (animNum % 2 == loffset)
			{
				// When the second frame of a pair is reached, there is a 1 in 6 chance of stepping
				// back instead of forward.
				Random r = new Random();
				if (r.Next(6) == 0)
				{
					animNum--;
					OddChange = true;
				}
			}

			if (fTalkAnimPos < 0.0f)
			{
				fTalkAnimPos = 0.3f;
				// The number of pairs is half the inclusive range. For example, 0..5 gives 6 / 2 =
				// 3, so the pair starts are 0, 2 and 4.
				int numberOfPosibilities = 1 + animEnd - animStart;
				numberOfPosibilities /= 2;
				Random r = new Random();
				if (numberOfPosibilities > 0)
				{
					int j = r.Next(numberOfPosibilities);
					animNum = animStart + (j * 2);
				}
			}

			if (!OddChange == true)
			{
				animNum++;
			}

			if (animNum > animEnd)
			{
				animNum = animStart;
			}

			return animNum;
		}

		/// <summary>
		/// While walking, the walk animation keeps control of the frame; the talk animation
		/// advances only when standing.
		/// </summary>
		public void Talk()
		{
			Talking = true;
			if (!Walking)
			{
				CurrentDisplay.StepPosition++;
				UpdateStandardCustomAnimFrame();
			}
		}

		public void InitTalkingAt(string dialogue, float pauseLength, string gesture, int x, int y, int width)
		{
			SetUpDialogueOverlay(dialogue, x, y, width, DialogueFont);
			InitTalkingEnd(dialogue, pauseLength, gesture, false);
		}

		public void InitTalking(string dialogue, float pauseLength, string gesture)
		{
			bool foundVoiceFile = false;

			// Only text starting with "&" is looked up as a voice line; other text is shown as
			// given.
			if (dialogue.StartsWith("&"))
			{
				dialogue = ProcessDialogue(dialogue, out foundVoiceFile);
			}

			SetUpDialogueOverlay(dialogue, maxDialogueWidth, DialogueFont);
			InitTalkingEnd(dialogue, pauseLength, gesture, foundVoiceFile);
		}

		private string ProcessDialogue(string dialogue, out bool foundVoiceFile)
		{
			foundVoiceFile = false;

			// Dialogue is a voice ID //
			int voiceNumber;
			string displayText = GetVoiceNoFromString(dialogue, out voiceNumber);

			if (voiceNumber >= 0)
			{
				// The unpadded file name is tried first, then the four-digit padded one. For
				// example, for id "cBob" and number 12, "Bob12" is tried before "Bob0012".
				SoundEffect voiceSound = Game1.GR.LoadVoice(GetVoiceIDUnformatted(voiceNumber));
				if (voiceSound == null)
				{
					voiceSound = Game1.GR.LoadVoice(GetVoiceID(voiceNumber));
				}

				if (voiceSound != null)
				{
					// Only one voice line per character plays at a time; a line still playing is
					// stopped, and the old instance released, before the new one starts.
					if (voiceInstance != null)
					{
						if (voiceInstance.State == SoundState.Playing)
						{
							voiceInstance.Stop(true);
						}
						voiceInstance.Dispose();
					}

					voiceInstance = voiceSound.CreateInstance();
					voiceInstance.IsLooped = false;
					voiceInstance.Play();
					foundVoiceFile = true;
				}
			}

			return displayText;
		}

		/// <summary>
		/// Splits "&amp;&lt;number&gt; &lt;text&gt;" into the number and the text shown. For
		/// example, "&amp;12 Hello" gives 12 and "Hello". Without a leading "&amp;" or a space
		/// after the number, the whole string is returned and num stays -1.
		/// </summary>
		public string GetVoiceNoFromString(string text, out int num)
		{
			num = -1;

			if (text.StartsWith("&") == false)
			{
				return text;
			}

			int spaceIndex = text.IndexOf(" ");

			if (spaceIndex <= 0)
			{
				return text;
			}

			// The substring keeps the trailing space; int.TryParse with default styles accepts
			// trailing white space.
			string numberText = text.Substring(1, spaceIndex);
			int.TryParse(numberText, out num);

			return text.Substring(spaceIndex + 1);
		}


		private void InitTalkingEnd(string dialogue, float pauseLength, string gesture, bool usingVoiceAudio = false)
		{
			this.dialogue = dialogue;
			Talking = true;
			// StandingStill is set so that Talk() advances the talk animation instead of the walk.
			StandingStill = true;
			string animID = string.Empty;
			if (viewTalk != null)
			{
				switch (Direction)
				{
					case direction.Left:
						animID = viewTalk.animLeft;
						break;
					case direction.Right:
						animID = viewTalk.animRight;
						break;
					case direction.Down:
						animID = viewTalk.animDown;
						break;
					case direction.Up:
						animID = viewTalk.animUp;
						break;
				}
			}

			// An explicit loop number picks the talk animation from the talk view's loop list,
			// overriding the facing-based choice.
			if (LoopNoExplicit >= 0 && viewTalk != null)
			{
				foreach (ViewAnim va in viewTalk.ViewAnims)
				{
					if (va.LoopNo == LoopNoExplicit)
					{
						animID = va.customAnimID;
						break;
					}
				}
			}
			SetupNewCustomAnim(viewTalk, animID);
			fPauseAfterActionLength = Game1.GR.GetDelayInSeconds(pauseLength);
			int length = 0;

			if (string.IsNullOrEmpty(dialogue) == false)
			{
				length = dialogue.Length;
			}

			// Speech lasts 1.2 seconds plus a per-character time. For example, 20 characters at
			// 0.05 s each give 2.2 seconds.
			fTalkLength = 1.2f + (length * (XNAGame.GS.talkSpeedPerCharacter));
			UsingVoiceAudio = usingVoiceAudio;
		}

		public void StandStill(bool forceUpdateStillFrame = false)
		{
			StandingStill = true;
			Walking = false;
			CurrentDisplay.StepPosition = 0;

			// The still frame is rebuilt from the walk view only if the walk animation was in use
			// or a rebuild is forced. Otherwise, or without a walk view, the current frame stays as
			// it was.
			if ((useWalkAnimation || forceUpdateStillFrame) && viewWalk != null)
			{
				GView view = viewWalk;
				bool flip = false;

				if (view != null)
				{

					switch (Direction)
					{

						case direction.Down:
							flip = view.stillFlippedDown;
							break;
						case direction.Left:
							flip = view.stillFlippedLeft;
							break;
						case direction.Right:
							flip = view.stillFlippedRight;
							break;
						case direction.Up:
							flip = view.stillFlippedUp;
							break;
					}
				}

				// This needs view to be non-null whenever the still frame is rebuilt.
				switch (Direction)
				{
					case direction.Left:
						BodyAnimNum = getTagIndex(view.stillFrameLeft);
						break;
					case direction.Right:
						BodyAnimNum = getTagIndex(view.stillFrameRight);
						break;
					case direction.Down:
						BodyAnimNum = getTagIndex(view.stillFrameDown);
						break;
					case direction.Up:
						BodyAnimNum = getTagIndex(view.stillFrameUp);
						break;

				}

				// An explicit loop overrides the facing: its first step supplies both the frame
				// and the flip.
				if (LoopNoExplicit >= 0 && LoopNoExplicit < view.ViewAnims.Count)
				{
					CustomAnim ca = GetCustomAnim(view.ViewAnims[LoopNoExplicit].customAnimID);

					if (ca != null)
					{
						flip = ca.Steps[0].flip;
						BodyAnimNum = getTagIndex(ca.Steps[0].animTag);
					}
				}

				CurrentDisplay.SetCurrentViewAndAnim(viewWalk, CreateSingleFrameCustomAnim(BodyAnimNum, flip));
			}
		}

		/// <summary>
		/// called when the character arrives at their destination
		/// </summary>
		public void WalkToEnd()
		{
			// The end direction is matched case-insensitively. Unknown names leave the facing
			// unchanged, and the request is cleared either way.
			Destination = Vector2.Zero;
			if (WalkingEndDirection != null && WalkingEndDirection != "")
			{
				switch (WalkingEndDirection.ToUpper())
				{
					case "LEFT":
						Direction = direction.Left;
						break;
					case "RIGHT":
						Direction = direction.Right;
						break;
					case "DOWN":
						Direction = direction.Down;
						break;
					case "UP":
						Direction = direction.Up;
						break;
				}
			}
			WalkingEndDirection = "";
			WalkEnd = true;
			StandStill();
		}

		public void UpdateWalkTo(Vector2 dest)
		{
			// Once steps are queued, each tick consumes one; pathfinding runs only when the queue
			// is empty.
			if (WalkSteps != null && WalkSteps.Count > 0)
			{
				UpdateWalkToBySteps();
				return;
			}

			// Arrival is judged on truncated integer coordinates, so being within the same pixel
			// counts as arrived.
			if (((int)dest.X == (int)Position.X) && ((int)dest.Y == (int)Position.Y))
			{
				WalkToEnd();
				return;
			}

			// WalkAnywhere skips pathfinding and walks one straight segment treated as the last
			// one, so it ends exactly on Destination.
			if (WalkAnywhere)
			{
				Vector2 newStartPoint;
				WalkStep discarded;
				bool safe;
				WalkSteps = GetWalkStepsLine(Direction, Position, Destination, true, out newStartPoint, out discarded, out safe);
				UpdateWalkToBySteps();
				return;
			}

			Vector2 start = Position;
			Vector2 end = dest;
			Floor currentFloor = Game1.CURRENT_ROOM.CurrentFloor;

			List<Vector2> path = null;

			if (currentFloor != null)
			{
				path = currentFloor.GetPath(start, end, true);
			}

			// No floor or no path means the walk ends at once and the character stands where it
			// is.
			if (path == null || path.Count == 0)
			{
				WalkToEnd();
				return;
			}

			Vector2 pathEnd = path[path.Count - 1];

			if (WalkSteps == null)
			{
				WalkSteps = new List<WalkStep>();
			}
			else
			{
				WalkSteps.Clear();
			}

			Vector2 startPoint = Vector2.Zero;
			Vector2 newStart = Vector2.Zero;
			WalkStep discardedStep = new WalkStep();
			WalkStep prevDiscardedStep = new WalkStep();


			for (int i = 0; i < path.Count - 1; i++)
			{
				if (i == 0)
				{
					startPoint = path[i];
				}

				// Only the final segment keeps its own end point as a step; inner segments pass
				// theirs on as discarded steps.
				bool lastPath = (i == path.Count - 2);

				direction startDirection;

				// The first segment turns from the facing the character already has; later
				// segments turn from the direction of the last queued step.
				if (i == 0 || WalkSteps.Count == 0)
				{
					startDirection = Direction;
				}
				else
				{
					startDirection = WalkSteps[(WalkSteps.Count - 1)].Direction;
				}

				bool safe;

				List<WalkStep> walkSteps = GetWalkStepsLine(startDirection, startPoint, path[i + 1], lastPath, out newStart, out discardedStep, out safe);

				// An unsafe segment is rebuilt from path[i] rather than from the carried-over
				// start point, and it is prefixed with the previous segment's discarded end point,
				// so the corner vertex is actually visited.
				if (!safe)
				{
					walkSteps = new List<WalkStep>();
					if (i > 0)
						walkSteps.Add(prevDiscardedStep);
					walkSteps.AddRange(GetWalkStepsLine(startDirection, path[i], path[i + 1], lastPath, out newStart, out discardedStep, out safe));
				}

				WalkSteps.AddRange(walkSteps);
				startPoint = newStart;
				prevDiscardedStep = discardedStep;
			}
			// Destination becomes the last path point, which may differ from the clicked point, so
			// the arrival test in UpdateWalkToBySteps compares against where the path really ends.
			Destination = pathEnd;
			UpdateWalkToBySteps();
		}

		private void UpdateWalkToBySteps()
		{
			if (WalkSteps == null || WalkSteps.Count == 0)
			{
				return;
			}

			hasMoved = true;

			WalkStep walkStep = WalkSteps[0];
			StandingStill = false;

			direction oldDirection = Direction;
			Direction = walkStep.Direction;

			// On a new walk or a change of direction, the walk animation for the new facing is
			// started instead of advancing the current one.
			if (InitWalking || oldDirection != Direction)
			{
				InitWalking = false;
				InitMove(Direction);
			}
			else
			{
				switch (Direction)
				{
					case direction.Left:
						MoveLeft(false);
						break;
					case direction.Right:
						MoveRight(false);
						break;
					case direction.Down:
						MoveDown(false);
						break;
					case direction.Up:
						MoveUp(false);
						break;
				}
			}
			// Position snaps to the precomputed step, so the direct-control offsets in
			// MoveLeft/Right/Up/Down are not applied here (false is passed).
			Position = walkStep.StepPos;
			WalkSteps.RemoveAt(0);
			// WalkToEnd fires only when the queue is empty and the last step sits on Destination.
			if (WalkSteps.Count == 0 && (int)Position.X == (int)Destination.X && (int)Position.Y == (int)Destination.Y)
			{
				WalkToEnd();
			}
		}

		/// <summary>
		/// Picks one of four facings. Horizontal wins only when the x distance is more than twice
		/// the y distance. For example, (0,0) to (30,10) gives Right because 30 &gt; 20, while
		/// (0,0) to (15,10) gives Down because 15 &lt; 20.
		/// </summary>
		public static direction GetDirection(Vector2 from, Vector2 to)
		{
			direction dir = direction.Down;

			// The from-to difference, kept signed; the quadrant tests below rely on these signs.
			float x = -(from.X - to.X);
			float y = -(from.Y - to.Y);
			direction updown;
			if (to.Y < from.Y)
			{
				updown = direction.Up;
			}
			else
			{
				updown = direction.Down;
			}
			direction leftright;
			if (to.X < from.X)
			{
				leftright = direction.Left;
			}
			else
			{
				leftright = direction.Right;
			}


			// In the up-left quadrant both x and y are negative, so x < 2y means |x| > 2|y|. For
			// example, (-30,-10) gives -30 < -20, so the result is Left.
			if (updown == direction.Up && leftright == direction.Left)
			{
				if (x < y * 2)
				{
					dir = direction.Left;
				}
				else
				{
					dir = direction.Up;
				}
			}

			if (updown == direction.Up && leftright == direction.Right)
			{
				// For these quadrants, y is negated so the comparison works on magnitudes of the
				// same sign as x. For example, up-right from (0,0) to (30,-10) gives y = 10 and 30
				// > 20, so the result is Right.
				y = -y;
				if (x > y * 2)
				{
					dir = direction.Right;
				}
				else
				{
					dir = direction.Up;
				}
			}

			if (updown == direction.Down && leftright == direction.Left)
			{
				y = -y;
				if (x < y * 2)
				{
					dir = direction.Left;
				}
				else
				{
					dir = direction.Down;
				}
			}

			if (updown == direction.Down && leftright == direction.Right)
			{
				if (x > y * 2)
				{
					dir = direction.Right;
				}
				else
				{
					dir = direction.Down;
				}
			}
			return dir;
		}

		private List<WalkStep> GetWalkStepsLine(direction startDirection, Vector2 startPoint, Vector2 endPoint, bool lastPath, out Vector2 newStartPoint, out WalkStep discardedStep, out bool safe)
		{
			// Returns all steps but without the end point, since it's easier to do things this way
			newStartPoint = endPoint;
			safe = true;
			discardedStep = new WalkStep();
			Floor currentFloor = Game1.CURRENT_ROOM.CurrentFloor;

			#region Walk Speed Adjustments
			float xDiff = endPoint.X - startPoint.X;
			float yDiff = endPoint.Y - startPoint.Y;
			float mod = ((yDiff / xDiff) * (currentMoveSpeed - 1));

			int maxmod = (int)((currentMoveSpeed / 3) * 2);
			if (mod < 0)
				mod = -mod;
			if (mod > maxmod)
				mod = maxmod;

			mod = 0;
			float moveSpeed = currentMoveSpeed - mod;

			// The step length scales with the walk-area scale, or the manual scale when that is
			// on, so distant, smaller characters cover fewer pixels per tick. For example, with a
			// speed of 9 and objectScaleWB of 0.5, each step is 4.5 px.
			moveSpeed *= ScaleAffectedByWalkbox ? objectScaleWB : objectScale;

			// In half-size mode, room pixels are twice the script units, so the step is doubled to
			// keep the same apparent speed.
			if (XNAGame.GS.useHalfSizeCoords)
				moveSpeed *= 2;

			if (moveSpeed < 0) moveSpeed = 0;
			if (moveSpeed == 0)
				Console.Write(string.Empty);
			#endregion

			List<WalkStep> Steps = new List<WalkStep>();


			direction newDirection = GetDirection(startPoint, endPoint);

			List<WalkStep> TurnSteps;

			if (WalkStep.RequireTurn(startDirection, newDirection))
			{
				TurnSteps = WalkStep.GetTurnSteps(startPoint, endPoint, startDirection, newDirection);
				if (TurnSteps != null && TurnSteps.Count > 0)
					Steps.AddRange(TurnSteps);
			}

			Vector2 vDiff = endPoint - startPoint;
			Vector2 v = vDiff;
			v.Normalize();
			bool reachedEnd = false;
			int stepNum = 1;
			// Steps are laid at whole multiples of moveSpeed along the unit direction until the
			// next multiple would reach or pass the end. For example, with a distance of 20 and a
			// speed of 9, steps land at 9 and 18. The true end point (20) is added only on the
			// last segment; otherwise it is handed back as discardedStep, and the next segment
			// starts from newStartPoint (18). A speed of 0 lays no steps before the end.
			while (!reachedEnd)
			{
				if (moveSpeed > 0 && vDiff.Length() > moveSpeed * stepNum)
				{
					WalkStep Step = new WalkStep();
					Step.StepPos = startPoint + (v * moveSpeed * stepNum);
					Step.Direction = newDirection;
					Steps.Add(Step);
					newStartPoint = Step.StepPos;
					// Any step outside the current floor polygon marks the whole segment unsafe;
					// the caller then rebuilds it from the real path vertex.
					if (currentFloor != null && !currentFloor.Polygon.Inside(Step.StepPos))
					{
						safe = false;
					}
					stepNum++;
				}
				else
				{
					if (lastPath)
					{
						Steps.Add(new WalkStep(endPoint, newDirection));
					}
					else
					{
						discardedStep = new WalkStep(endPoint, newDirection);
					}
					reachedEnd = true;
				}
			}
			return Steps;
		}
		#endregion

		#region Rescale / Update
		/// <summary>
		/// A character already standing gets its still frame refreshed for the new facing.
		/// </summary>
		public void Face(Vector2 facePosition)
		{
			Direction = GetDirection(Position, facePosition);
			if (StandingStill)
			{
				StandStill();
			}
		}

		public void ReScaleCharacter(bool fireWbEvents)
		{
			ReScaleCharacter(fireWbEvents, false);
		}

		public void ReScaleCharacter(bool fireWbEvents, bool forceCharacterIntoWB)
		{
			forceCharacterIntoWB = false;
			// With walk-box scaling off, the walk-box factor is 1, so only the manual scale applies.
			if (ScaleAffectedByWalkbox == false)
			{
				objectScaleWB = 1.0f;
				return;
			}

			hasMoved = true;

			if (Game1.CURRENT_ROOM == null)
				return;

			// A character in another room is not rescaled against the room on screen.
			if (isCharacter && Game1.CURRENT_ROOM.id != inRoom)
				return;

			string zoneIn = string.Empty;
			string[] zones;
			string dir = string.Empty;

			if (isCharacter)
			{
				bool newWalkAnywhere = WalkAnywhere;

				if (!forceCharacterIntoWB)
				{
					newWalkAnywhere = true;
				}
				// Position is passed by ref as both start and end, so this call may move the
				// character as well as choosing its box.
				Game1.CURRENT_ROOM.GetStartandEndBox(out zoneIn, out zones, out dir, ref Position, ref Position, false, newWalkAnywhere);
			}
			else
			{
				zones = Game1.CURRENT_ROOM.GetWalkBoxesIn((int)Position.X, (int)Position.Y, true);

				// An object standing in no walk box is drawn at walk-box factor 1.
				if (zones.Length == 0)
				{
					objectScaleWB = 1.0f;
					return; // no walkbehinds to affect the object
				}

				zoneIn = zones[0];
			}

			// Only the player fires walk-box enter scripts, and only when the caller asks for it.
			if (this == Game1.PLAYER)
			{
				if (fireWbEvents)
				{
					zones = Game1.CURRENT_ROOM.GetWalkBoxesIn((int)Position.X, (int)Position.Y, true);
					string[] newWBs;
					string[] missingWBs;
					// Walk boxes present now but absent last time are treated as newly entered.
					// While overWalkBoxIDs is still null, nothing counts as new, so the first
					// rescale only records the boxes without running enter scripts.
					CompareLists(overWalkBoxIDs, zones, out newWBs, out missingWBs);
					foreach (string thisWBID in newWBs)
					{						
						WalkBox thisWB = Game1.GC.GETWalkBox(this.inRoom, thisWBID);

						if (thisWB != null && thisWB.onEnter != null)
						{
							if (this == Game1.PLAYER && Game1.GR.useCSharpScripts == true)
							{
								if (Game1.GR.csScript.RunExternalRoomMethod(Game1.CURRENT_ROOM, thisWB.onEnter.scriptID, false))
								{
									Game1.GR.KillAllScripts(thisWB.onEnter.scriptID, false);
								}									
							} 
						}
					}

					// The recorded set is replaced even when no script ran, so each box fires
					// again only after being left and re-entered.
					overWalkBoxIDs = zones;
				}
			}

			// The string "none" means the room found no walk box, and the previous scale is kept.
			if (zoneIn != "none")
			{
				int zoneMappingIndex = Game1.CURRENT_ROOM.GetWBMFromIndex(zoneIn);
				WalkBox Zone = Game1.CURRENT_ROOM.WalkBoxes[zoneMappingIndex];

				// minScaleY ends up as the largest of the four corner y values (the lowest point
				// on screen), and maxScaleY as the smallest.
				int minScaleY = Zone.y1;

				if (Zone.y2 > minScaleY)
				{
					minScaleY = Zone.y2;
				}

				if (Zone.y3 > minScaleY)
				{
					minScaleY = Zone.y3;
				}

				if (Zone.y4 > minScaleY)
				{
					minScaleY = Zone.y4;
				}

				int maxScaleY = Zone.y1;

				if (Zone.y2 < maxScaleY)
				{
					maxScaleY = Zone.y2;
				}

				if (Zone.y3 < maxScaleY)
				{
					maxScaleY = Zone.y3;
				}

				if (Zone.y4 < maxScaleY)
				{
					maxScaleY = Zone.y4;
				}

				// Linear interpolation of the scale between the walk box's top edge (smallest y)
				// and bottom edge (largest y). percArea is 0 at the top and 1 at the bottom. For
				// example, with top 100, bottom 300 and Y 200, percArea is 0.5; with scaleTop 0.5
				// and scaleBottom 1.0, the scale becomes 0.75.
				float scaleDiff = (Zone.scaleBottom - Zone.scaleTop);
				float area = maxScaleY - Position.Y;
				float areaHeight = (maxScaleY - minScaleY);

				// A box whose four corners share one y gives areaHeight 0 here, and the division
				// yields an infinite or NaN scale.
				areaHeight = 100 / areaHeight;

				float percArea = areaHeight * area / 100.0f;
				objectScaleWB = (Zone.scaleTop + (percArea * scaleDiff));
			}
		}
		#endregion

		#region Updating & Drawing

		/// <summary>
		/// Seems to update which animation frame we're using and anything to do with relative
		/// position of the person speaking, I think.
		/// Also, checks WalkBehinds -- this is done here because we've got the sprite's positional
		/// data to hand.
		/// </summary>
		/// <param name="gameTime"></param>
		public void Update(GameTime gameTime)
		{
			// All timers count down by real elapsed seconds every frame, and each one fires once
			// it reaches zero or below.
			float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

			fWalkAnim -= elapsed;
			fTalkAnim -= elapsed;
			fCustomAnim -= elapsed;
			fTalkAnimPos -= elapsed;
			fTalkLength -= elapsed;
			fPauseLength -= elapsed;

			// A cutscene skip zeroes the walk, talk and speech timers and drops the wait on voice
			// audio, so speech ends on this frame.
			if (Game1.GC.cutSceneSkip == true)
			{
				fWalkAnim = 0.0f;
				fTalkAnim = 0.0f;
				fTalkLength = 0.0f;
				UsingVoiceAudio = false;
			}

			// A skip request is consumed only by a character that is actually talking with time
			// left. Otherwise it stays pending for another character.
			if (Game1.SkipTalking)
			{
				if (Talking && fTalkLength > 0.0f)
				{
					fTalkLength = 0.0f;
					UsingVoiceAudio = false;
					Game1.SkipTalking = false;
				}
			}

			// This fires every frame while Paused stays set, but ResumeBlockingScript acts only
			// once because it clears the waiting script.
			if (fPauseLength <= 0.0f && Paused)
			{
				if (Game1.GR.useCSharpScripts)
				{
					ResumeBlockingScript();
				}
			}

			bool advancedThroughTalking = false;

			if (performingCustomAnim)
			{
				// A custom animation advances one step each time its step delay runs out.
				// UpdatePerformCustomAnimFrame reloads fCustomAnim, or ends or loops the
				// animation.
				if (fCustomAnim <= 0)
				{
					if (CurrentDisplay.Backwards)
					{
						CurrentDisplay.StepPosition--;
					}
					else
					{
						CurrentDisplay.StepPosition++;
					}
					UpdatePerformCustomAnimFrame();
				}
			}

			if (fWalkAnim <= 0.0f)
			{
				// Walking advances one step per walk-animation interval, so walking speed on
				// screen is step length times tick rate.
				fWalkAnim = Game1.GR.GetDelayInSeconds(fWalkAnimReset);

				if (Walking)
				{
					UpdateWalkTo(Destination);
					ReScaleCharacter(true);
					if (Talking)
					{
						// The speech overlay is rebuilt on each step, so the text follows a
						// character who talks while walking.
						SetUpDialogueOverlay(dialogue, maxDialogueWidth, DialogueFont);
					}

					// Other objects set to keep facing this one are turned each time it steps.
					foreach (GObject roomObject in Game1.ALL_IN_ROOM)
					{
						if (roomObject.keepFacingObjectID == id)
						{
							roomObject.Face(Position);
						}
					}
				}
				else if (WalkEnd)
				{
					WalkEnd = false;
					if (Game1.GR.useCSharpScripts)
					{
						ResumeBlockingScript();
					}
				}

				// This assumes Game1.PLAYER is set whenever any object updates.
				if (id == Game1.PLAYER.id && Game1.GC.backgroundScroll == false)
				{
					Game1.GC.backgroundScroll = true;
				}
			}

			// Manual boxes keep their editor values. Only dynamic and per-pixel selection follow
			// the current frame.
			if (selectionType == selectionTypeDynamicBox || selectionType == selectionTypePerPixel)
			{
				if (BodyAnimNum >= 0 && Anims.Count > BodyAnimNum)
				{
					UpdateSelectionBox();
				}
			}

			if (fTalkAnim <= 0.0f && Talking)
			{
				fTalkAnim = Game1.GR.GetDelayInSeconds(fTalkAnimReset);

				if (Talking)
				{
					Talk();
				}
			}


			if (Talking)
			{
				// Without voice audio, speech ends when its timed length runs out. With voice
				// audio, it ends only when the sound stops.
				if (fTalkLength <= 0.0f && !UsingVoiceAudio)
				{
					EndTalking(advancedThroughTalking);
				}

				if (UsingVoiceAudio)
				{
					// This relies on voiceInstance having been created by ProcessDialogue whenever
					// UsingVoiceAudio is true.
					if (voiceInstance.State == SoundState.Stopped)
					{
						EndTalking(advancedThroughTalking);
					}
				}
			}

			// An idle character showing a named frame is forced back to its still frame each
			// frame.
			if (isCharacter && !Walking && !Talking && currentFrameString != null && currentFrameString != string.Empty)
			{
				StandStill();
			}
		}

		 
		/// <summary>
		/// StandStill is forced so that the talk frame is replaced by the still frame. The waiting
		/// script is resumed unless the caller already advanced it.
		/// </summary>
		internal void EndTalking(bool alreadyAdvanced)
		{
			Talking = false;
			UsingVoiceAudio = false;
			StandStill(true);
			DialogueOverlay = null;

			if (voiceInstance != null)
			{
				if (voiceInstance.State == SoundState.Playing)
				{
					voiceInstance.Stop(true);
				}
			}

			if (!alreadyAdvanced)
			{
				if (Game1.GR.useCSharpScripts)
				{
					ResumeBlockingScript();
				}
			}
		}

		/// <summary>
		/// Called from walk end, animation end, talk end, pause end and StopMoving. It does nothing
		/// when no script is waiting, so repeated calls are harmless.
		/// </summary>
		internal void ResumeBlockingScript()
		{
			if (BlockingScript != null)
			{
				// The field is cleared before advancing, because the resumed script may block
				// again on this object and set a new BlockingScript that must not be wiped.
				TaskScript waitingScript = BlockingScript;
				BlockingScript = null;
				waitingScript.AdvanceScriptAndPauseMain();
			}
		}

		/// <summary>
		/// onAnyClick runs first on every click, then any event registered for the cursor mode.
		/// Both run in the object's original room.
		/// </summary>
		internal void InvokeEvent(int cursorMode)
		{
			Room room = Game1.GC.GETRoom(OriginalRoom);

			if (onAnyClick != null)
			{
				Game1.GR.csScript.RunExternalRoomMethod(room, onAnyClick, false);
			}

			GEvent generalInteractionEvent = GetEvent(cursorMode);
			
			if (generalInteractionEvent == null)
				return;

			Game1.GR.csScript.RunExternalRoomMethod(room, generalInteractionEvent.ScriptID, false);
		}

		internal void UpdateSelectionBox()
		{
			// The box is recomputed only after a frame change, move or rescale has set hasMoved.
			if (!hasMoved)
			{
				return;
			}
			hasMoved = false;

			// The box follows the current frame's offsets and size, scaled by objectScale only.
			int frameHeight = Anims[BodyAnimNum].y2;
			int frameWidth = Anims[BodyAnimNum].x2;

			float Scale = objectScale;
			x1 = (int)(Position.X - (Anims[BodyAnimNum].xoff * Scale));
			y1 = (int)(Position.Y - (Anims[BodyAnimNum].yoff * Scale));
			x2 = (int)(x1 + (frameWidth * Scale));
			y2 = (int)(y1 + (frameHeight * Scale));
		}

		public void DrawInv(SpriteBatch spriteBatch, Vector2 position, bool isInventoryOver, Color drawCol)
		{
			// Inventory drawing uses the cached source rectangle of the current body frame, with
			// no scale or offsets.
			spriteBatch.Draw(Texture, position, _bodyRect, drawCol);
		}

		public void Draw(SpriteBatch spriteBatch, GraphicsDevice g, bool isInventory, bool isInventoryOver)
		{
			// neverDraw and a missing or disposed texture both skip drawing entirely.
			if (neverDraw)
				return;

			if (Texture == null || Texture.IsDisposed)
			{
				return;
			}

			// The colour is premultiplied by alpha, which MonoGame's default alpha blending
			// expects. For example, alpha 128 scales every channel by about 0.5.
			byte alpha = colourAlphaByte;
			Color colour = new Color(colourRedByte, colourGreenByte, colourBlueByte, (byte)255);
			colour = colour * ((float)alpha / 255);

			Vector2 tempDraw;
			// The position is truncated to whole pixels before the background scroll offset is
			// added.
			Vector2 drawAt = Position;
			drawAt.X = (int)drawAt.X;
			drawAt.Y = (int)drawAt.Y;
			drawAt.X += Game1.GC.backgroundOffsetX;
			drawAt.Y += Game1.GC.backgroundOffsetY;
			tempDraw = drawAt;

			if (id == "cFadi")
			{
				Console.Write(string.Empty);
			}

			oldDrawPosition = drawAt;
			#region Draw Not Character

			if (!isCharacter && isVisible)
			{
				if (isInventory)
				{
					// Inventory items are drawn in screen space, so the scroll offset just added
					// is taken back out.
					tempDraw.X -= Game1.GC.backgroundOffsetX;
					tempDraw.Y -= Game1.GC.backgroundOffsetY;
					if (Texture != null)
					{
						if (isInventoryOver)
						{
							spriteBatch.Draw(Texture, tempDraw, _bodyRect, Color.White);
						}
						else
						{
							// The item under the cursor is drawn white; the others are drawn in
							// the fixed grey.
							spriteBatch.Draw(Texture, tempDraw, _bodyRect, Gray);
						}
					}
				}
				else
				{
					if (name == "Sample Character")
					{
						Console.Write(string.Empty);
					}
					float scale = objectScale * objectScaleWB;
					tempDraw = drawAt;
					tempDraw.X -= (int)(_xoffbody * scale);
					tempDraw.Y -= (int)(_yoffbody * scale);

					if (Texture != null)
					{
						spriteBatch.Draw(
							Texture,
							tempDraw,
							_bodyRect,
							colour,
							0f,
							Vector2.Zero,
							scale,
							SpriteEffects.None,
							0);
					}
				}
			}
			else if (isCharacter)
			{
				#endregion
				#region Draw Character
				float scale = objectScale * objectScaleWB;

				// A character without a current animation is not drawn.
				if (CurrentDisplay.Anim == null)
					return;

				// StepPosition must index a step of the current animation here; the flip flag
				// comes from that step.
				if (CurrentDisplay.Anim.Steps[CurrentDisplay.StepPosition].flip)
				{
					currentFrameFlip = SpriteEffects.FlipHorizontally;
				}
				else
				{
					currentFrameFlip = SpriteEffects.None;
				}
				if (Direction == direction.Right)
				{
					tempDraw = drawAt;
					// A horizontally flipped frame is anchored by its second x offset, because the
					// sprite's anchor mirrors with it.
					if (currentFrameFlip == SpriteEffects.FlipHorizontally)
					{
						tempDraw.X -= (int)(_xoff2body * scale);
					}
					else
					{
						tempDraw.X -= (int)(_xoffbody * scale);
					}
					tempDraw.Y -= (int)(_yoffbody * scale);

					spriteBatch.Draw(
						Texture,
						tempDraw,
						_bodyRect,
						colour,
						0f,
						Vector2.Zero,
						scale,
						currentFrameFlip,
						0);
				}

				if (Direction == direction.Left)
				{
					tempDraw = drawAt;
					if (currentFrameFlip == SpriteEffects.FlipHorizontally)
					{
						tempDraw.X -= (int)(_xoff2body * scale);
					}
					else
					{
						tempDraw.X -= (int)(_xoffbody * scale);
					}
					tempDraw.Y -= (int)(_yoffbody * scale);

					spriteBatch.Draw(
						Texture,
						tempDraw,
						_bodyRect,
						colour,
						0f,
						Vector2.Zero,
						scale,
						currentFrameFlip,
						0);
				}

				if (Direction == direction.Down || Direction == direction.Up)
				{
					tempDraw = drawAt;
					if (currentFrameFlip == SpriteEffects.FlipHorizontally)
					{
						tempDraw.X -= (int)(_xoff2body * scale);
					}
					else
					{
						tempDraw.X -= (int)(_xoffbody * scale);
					}
					tempDraw.Y -= (int)(_yoffbody * scale);
					spriteBatch.Draw(
						Texture,
						tempDraw,
						_bodyRect,
						colour,
						0f,
						Vector2.Zero,
						scale,
						currentFrameFlip,
						0);
				}
			}
			#endregion
		}

		public static string ParseVariables(string dialogue)
		{
			if (dialogue == null)
				return string.Empty;

			string returnStr = dialogue;

			// "#GAMERTAG" is always replaced by the fixed text "the player".
			if (returnStr.Contains("#GAMERTAG"))
			{
				string gamerTag = "the player";
				returnStr = returnStr.Replace("#GAMERTAG", gamerTag);
			}

			if (returnStr.Contains("#HIGHLIGHTED"))
			{
				returnStr = returnStr.Replace("#HIGHLIGHTED", Game1.GC.highlight);
			}
			return returnStr;
		}

		public void DrawAllDialogueLines(SpriteBatch spriteBatch)
		{
			if (DialogueOverlay == null) return;

			// Text running past 3 px above the bottom of the screen is moved up by the overflow.
			// abovescreen is negative here.
			TextLine bottom = DialogueOverlay.TextLines[DialogueOverlay.TextLines.Count - 1];

			int bottomLimit = Game1.GR.localScreenHeight - 3;
			if (bottom.Position.Y + bottom.Size.Y > bottomLimit)
			{
				int abovescreen = (int)(bottomLimit - (bottom.Position.Y + bottom.Size.Y));
				foreach (TextLine tl in DialogueOverlay.TextLines)
				{
					tl.Position.Y += abovescreen;
				}
			}
			foreach (TextLine tl in DialogueOverlay.TextLines)
			{
				DrawDialogueLine(spriteBatch, tl);
			}
		}

		public void DrawDialogueLine(SpriteBatch spriteBatch, TextLine textLine)
		{
			int x = (int)textLine.Position.X;
			int y = (int)textLine.Position.Y;

			x += Game1.GC.backgroundOffsetX;
			y += Game1.GC.backgroundOffsetY;

			// Each line is held 3 px inside the left and right screen edges. The right-edge clamp
			// is applied last, so a line wider than the screen ends up aligned to the right
			// margin.
			if (x < 3)
			{
				x = 3;
			}

			if (x + textLine.Size.X > Game1.GR.localScreenWidth - 3)
			{
				x = (int)(Game1.GR.localScreenWidth - textLine.Size.X - 3);
			}

			Color textColour = new Color(dialogueColourRed, dialogueColourGreen, dialogueColourBlue, dialogueColourAlpha);

			Game1.DrawText(spriteBatch, textLine.Text, new Vector2(x, y), Vector2.Zero, textColour, DialogueFont, null);
		}
		#endregion


		#region To revise

		private void CompareLists(string[] previous, string[] current, out string[] theNew, out string[] theMissing)
		{
			List<string> newItems = new List<string>();
			List<string> missingItems = new List<string>();

			if (previous != null)
			{
				foreach (string previousID in previous)
				{
					bool found = false;

					foreach (string currentID in current)
					{
						if (previousID == currentID)
						{
							found = true;
						}
					}

					if (found == false)
					{
						missingItems.Add(previousID);
					}
				}
			}

			if (previous != null)
			{
				foreach (string currentID in current)
				{
					bool found = false;

					foreach (string previousID in previous)
					{
						if (previousID == currentID)
						{
							found = true;
						}
					}

					if (found == false)
					{
						newItems.Add(currentID);
					}
				}
			}

			theMissing = missingItems.ToArray();
			theNew = newItems.ToArray();
		}
		#endregion

		#endregion

		#region To Be Deleted


		/// <summary>
		/// The room index is recorded before leaving, so PreviousRoom reports it.
		/// </summary>
		public void ChangeRoom(Room newRoom)
		{
			if (newRoom == null)
			{
				return;
			}

			Room currentRoom = Game1.GC.GETRoom(inRoom);

			if (currentRoom != null)
				previousRoomIntIndex = currentRoom.IntIndex;

			inRoom = newRoom.id;

			if (this == Game1.PLAYER)
			{
				Game1.GR.ChangeRoom1(newRoom.id, false, false);
			}

			if (Game1.CURRENT_ROOM != null)
			{
				Game1.GR.ResetRoomStatics(Game1.CURRENT_ROOM.id);
			}
		}

		public int GetVariableIndexFAST(string ID)
		{
			if (fastVariableIndexDictionary == null)
			{
				CreateFastVariableIndexDictionary();
			}

			int index = -1;
			if (fastVariableIndexDictionary.TryGetValue(ID, out index))
			{
				return index;
			}

			return -1;
		}

		/// <summary>
		/// The dictionary is built once on first lookup, so later changes to Variables are not
		/// reflected. Lookup here is case-sensitive, and the first of any duplicate ids wins.
		/// </summary>
		public void CreateFastVariableIndexDictionary()
		{
			fastVariableIndexDictionary = new Dictionary<string, int>();
			int count = 0;
			foreach (var thisVariable in Variables)
			{
				if (!fastVariableIndexDictionary.ContainsKey(thisVariable.id))
				{
					fastVariableIndexDictionary.Add(thisVariable.id, count);
				}
				else
				{
					Console.Write("");
				}

				count++;
			}
		}

		public Variable GetVariableFAST(string variableID)
		{
			int varIndex = GetVariableIndexFAST(variableID);
			if (varIndex >= 0)
			{
				return Variables[varIndex];
			}
			return null;
		}

		private Dictionary<string, int> fastVariableIndexDictionary;

		#endregion

		#region Pooling
		/// <summary>
		/// With pooling on, objects come from a shared pool of 200; otherwise a fully initialised
		/// new object is made.
		/// </summary>
		public static GObject GetNextFromPool()
		{
			GObject returnValue;

			if (usePool)
				returnValue = pool.GetNewValidObject();
			else
				returnValue = new GObject(true, ObjectType.Object);

			return returnValue;
		}

		#endregion

		#region Enums

		public enum direction
		{
			Right = 0,
			Left = 1,
			Up = 2,
			Down = 3
		}

		#endregion
	}
}
