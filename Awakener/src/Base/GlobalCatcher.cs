/*
 * Gives script objects one static reference to the shared Room_GLOBAL. Through it, the class
 * exposes that instance's characters, inventory items, GUI controls, dialogs and rooms as
 * read-only properties, its inventory and hotspot-label routines as forwarding methods, and its
 * story flags as read-write properties. SetGlobalRoomInstance must run before any member is used,
 * because every member dereferences that reference. The Auto classes derive from this type, so a
 * dialog or room script reads and changes game state through inherited members instead of holding
 * its own copies.
 */
namespace Awakener.Base
{
	using Mivivex.XAGE;
	using Mivivex.XAGE.Core;
	using Mivivex.XAGE.Global;
	using ProtoBuf;
	using System.Xml.Serialization;
	
	/// <summary>
	/// Every member forwards to one shared Room_GLOBAL, so all script objects see the same
	/// characters, items, GUIs and flags.
	/// </summary>
	[ProtoContract(ImplicitFields=ImplicitFields.AllFields)]public class GlobalCatcher : GlobalBase
	{
		/// <summary>
		/// Because the field is static, one assignment serves every instance and it is not part of
		/// any instance's own state. It stays null until SetGlobalRoomInstance runs, and any member
		/// used before then throws NullReferenceException.
		/// </summary>
		private static Room_GLOBAL GLI;
		/// <summary>
		/// Replaces the target for all instances at once; passing null makes every later member
		/// access fail.
		/// </summary>
		public static void SetGlobalRoomInstance(Room_GLOBAL globalRoomInstance)
		{
			GLI = globalRoomInstance;
		}
		/// <summary>
		/// Adds no setup of its own; the members declared here depend only on GLI, not on anything
		/// set per instance.
		/// </summary>
		public GlobalCatcher() : base()
		{
		}
		/// <summary>
		/// Read-only forwarders to the fields of the same name on the shared Room_GLOBAL.
		/// </summary>
		public ICharacter AGS_GlobalVariables
		{
			get
			{
				return GLI.AGS_GlobalVariables;
			}
		}
		/// <summary>
		/// Each getter reads GLI's field on every call rather than caching it, so a reassignment on
		/// the shared instance is seen by all script objects immediately.
		/// </summary>
		public ICharacter cFadi
		{
			get
			{
				return GLI.cFadi;
			}
		}
		public ICharacter cGuard
		{
			get
			{
				return GLI.cGuard;
			}
		}
		public ICharacter cPigeon
		{
			get
			{
				return GLI.cPigeon;
			}
		}
		public ICharacter cSnacks
		{
			get
			{
				return GLI.cSnacks;
			}
		}
		public ICharacter cAunt
		{
			get
			{
				return GLI.cAunt;
			}
		}
		public ICharacter cAssassin
		{
			get
			{
				return GLI.cAssassin;
			}
		}
		public ICharacter cMerchant
		{
			get
			{
				return GLI.cMerchant;
			}
		}
		public ICharacter cCleric
		{
			get
			{
				return GLI.cCleric;
			}
		}
		public ICharacter cSleeper
		{
			get
			{
				return GLI.cSleeper;
			}
		}
		public ICharacter cStatue
		{
			get
			{
				return GLI.cStatue;
			}
		}
		public ICharacter cPoron
		{
			get
			{
				return GLI.cPoron;
			}
		}
		public ICharacter cImp
		{
			get
			{
				return GLI.cImp;
			}
		}
		public ICharacter cDeity
		{
			get
			{
				return GLI.cDeity;
			}
		}
		public ICharacter cBarrel
		{
			get
			{
				return GLI.cBarrel;
			}
		}
		public ICharacter cWraith
		{
			get
			{
				return GLI.cWraith;
			}
		}
		public ICharacter cNar
		{
			get
			{
				return GLI.cNar;
			}
		}
		/// <summary>
		/// The inventory, GUI and dialog accessors follow the same pattern: no null check and no
		/// local field, just the current value on GLI.
		/// </summary>
		public IInventoryItem iSalt
		{
			get
			{
				return GLI.iSalt;
			}
		}
		public IInventoryItem iFlag
		{
			get
			{
				return GLI.iFlag;
			}
		}
		public IInventoryItem iHalberd
		{
			get
			{
				return GLI.iHalberd;
			}
		}
		public IInventoryItem iChip
		{
			get
			{
				return GLI.iChip;
			}
		}
		public IInventoryItem iCola
		{
			get
			{
				return GLI.iCola;
			}
		}
		public IInventoryItem iPennies
		{
			get
			{
				return GLI.iPennies;
			}
		}
		public IInventoryItem iDollar
		{
			get
			{
				return GLI.iDollar;
			}
		}
		public IInventoryItem iSpirit
		{
			get
			{
				return GLI.iSpirit;
			}
		}
		public IInventoryItem iDagger
		{
			get
			{
				return GLI.iDagger;
			}
		}
		public IInventoryItem iNote
		{
			get
			{
				return GLI.iNote;
			}
		}
		public IGUI CURSOR
		{
			get
			{
				return GLI.CURSOR;
			}
		}
		public IGUI gHotspot
		{
			get
			{
				return GLI.gHotspot;
			}
		}
		public ILabel HotspotLabel
		{
			get
			{
				return GLI.HotspotLabel;
			}
		}
		public IGUI gGuibar
		{
			get
			{
				return GLI.gGuibar;
			}
		}
		public IInvWindow InventoryWindow1
		{
			get
			{
				return GLI.InventoryWindow1;
			}
		}
		public IButton ButtonPause
		{
			get
			{
				return GLI.ButtonPause;
			}
		}
		public IGUI gDialogs
		{
			get
			{
				return GLI.gDialogs;
			}
		}
		public IGUI gMenu
		{
			get
			{
				return GLI.gMenu;
			}
		}
		public IButton btnLoad
		{
			get
			{
				return GLI.btnLoad;
			}
		}
		public IButton btnSave
		{
			get
			{
				return GLI.btnSave;
			}
		}
		public IButton btnNewGame
		{
			get
			{
				return GLI.btnNewGame;
			}
		}
		public IButton btnDisplayMode
		{
			get
			{
				return GLI.btnDisplayMode;
			}
		}
		public IButton btnToggleFullScreen
		{
			get
			{
				return GLI.btnToggleFullScreen;
			}
		}
		public IButton btnAccept
		{
			get
			{
				return GLI.btnAccept;
			}
		}
		public IButton btnCancel
		{
			get
			{
				return GLI.btnCancel;
			}
		}
		public ILabel lblDisplayMode
		{
			get
			{
				return GLI.lblDisplayMode;
			}
		}
		public IButton btnQuit
		{
			get
			{
				return GLI.btnQuit;
			}
		}
		public ILabel lblFullScreen
		{
			get
			{
				return GLI.lblFullScreen;
			}
		}
		public IDialog dGuard
		{
			get
			{
				return GLI.dGuard;
			}
		}
		public IDialog dSnacks
		{
			get
			{
				return GLI.dSnacks;
			}
		}
		public IDialog dAunt1
		{
			get
			{
				return GLI.dAunt1;
			}
		}
		public IDialog dAunt2
		{
			get
			{
				return GLI.dAunt2;
			}
		}
		public IDialog dAssassin
		{
			get
			{
				return GLI.dAssassin;
			}
		}
		public IDialog dChanter
		{
			get
			{
				return GLI.dChanter;
			}
		}
		public IDialog dCleric
		{
			get
			{
				return GLI.dCleric;
			}
		}
		public IDialog dStatue
		{
			get
			{
				return GLI.dStatue;
			}
		}
		public IDialog dPoron
		{
			get
			{
				return GLI.dPoron;
			}
		}
		public IDialog dImp
		{
			get
			{
				return GLI.dImp;
			}
		}
		/// <summary>
		/// The room accessors return the room objects held on the shared instance, which lets one
		/// script call into another room's script.
		/// </summary>
		public Room_GLOBAL GLOBAL
		{
			get
			{
				return GLI.GLOBAL;
			}
		}
		public Room_CM_Inventory CM_Inventory
		{
			get
			{
				return GLI.CM_Inventory;
			}
		}
		public Room_CM_HotSpotLabel CM_HotSpotLabel
		{
			get
			{
				return GLI.CM_HotSpotLabel;
			}
		}
		public Room_Town Town
		{
			get
			{
				return GLI.Town;
			}
		}
		public Room_Intro Intro
		{
			get
			{
				return GLI.Intro;
			}
		}
		public Room_Outro Outro
		{
			get
			{
				return GLI.Outro;
			}
		}
		/// <summary>
		/// The forwarding methods run the shared instance's routine, so their side effects land on
		/// the one global state whichever object makes the call.
		/// </summary>
		public void InventoryGraphicSelect()
		{
			GLI.InventoryGraphicSelect();
		}
		public void SelectInventory(IInventoryItem item)
		{
			GLI.SelectInventory(item);
		}
		public void DeSelectInventory()
		{
			GLI.DeSelectInventory();
		}
		/// <summary>
		/// Returns GLI's value unchanged; this layer adds no range check or default.
		/// </summary>
		public int GetActiveInventoryPosition()
		{
			return GLI.GetActiveInventoryPosition();
		}
		public void SelectNextInventoryItem()
		{
			GLI.SelectNextInventoryItem();
		}
		public void SelectPreviousInventoryItem()
		{
			GLI.SelectPreviousInventoryItem();
		}
		public void TransitionInventoryVisible()
		{
			GLI.TransitionInventoryVisible();
		}
		public void TransitionInventoryInvisible()
		{
			GLI.TransitionInventoryInvisible();
		}
		/// <summary>
		/// AutoRoom_CM_HotSpotLabel declares virtual methods with this name and the next one, and
		/// they hide these non-virtual forwarders. Which body runs depends on the static type of
		/// the reference used for the call.
		/// </summary>
		public void HotspotLabelTextSetter()
		{
			GLI.HotspotLabelTextSetter();
		}
		public void UpdateHotSpotLabel()
		{
			GLI.UpdateHotSpotLabel();
		}
		/// <summary>
		/// XmlIgnore keeps XmlSerializer from writing the flag per object. Because there is no
		/// backing field here, protobuf-net's AllFields setting has nothing to write either, so the
		/// value lives only on GLI. Setting it through any instance changes it for all.
		/// </summary>
		[XmlIgnore()]
		public bool guardtalking
		{
			get
			{
				return GLI.guardtalking;
			}
			set
			{
				GLI.guardtalking = value;
			}
		}
		[XmlIgnore()]
		public bool girltalking
		{
			get
			{
				return GLI.girltalking;
			}
			set
			{
				GLI.girltalking = value;
			}
		}
		[XmlIgnore()]
		public bool chipsalted
		{
			get
			{
				return GLI.chipsalted;
			}
			set
			{
				GLI.chipsalted = value;
			}
		}
		[XmlIgnore()]
		public bool pigeonfed
		{
			get
			{
				return GLI.pigeonfed;
			}
			set
			{
				GLI.pigeonfed = value;
			}
		}
		/// <summary>
		/// This is the one int flag. Values pass through unchecked, with no range enforced at this
		/// layer.
		/// </summary>
		[XmlIgnore()]
		public int assassinmessage
		{
			get
			{
				return GLI.assassinmessage;
			}
			set
			{
				GLI.assassinmessage = value;
			}
		}
		[XmlIgnore()]
		public bool clotheswanted
		{
			get
			{
				return GLI.clotheswanted;
			}
			set
			{
				GLI.clotheswanted = value;
			}
		}
		[XmlIgnore()]
		public bool impmana
		{
			get
			{
				return GLI.impmana;
			}
			set
			{
				GLI.impmana = value;
			}
		}
		[XmlIgnore()]
		public bool password
		{
			get
			{
				return GLI.password;
			}
			set
			{
				GLI.password = value;
			}
		}
		[XmlIgnore()]
		public bool assassintalk
		{
			get
			{
				return GLI.assassintalk;
			}
			set
			{
				GLI.assassintalk = value;
			}
		}
		[XmlIgnore()]
		public bool saltychip
		{
			get
			{
				return GLI.saltychip;
			}
			set
			{
				GLI.saltychip = value;
			}
		}
		[XmlIgnore()]
		public bool guardloser
		{
			get
			{
				return GLI.guardloser;
			}
			set
			{
				GLI.guardloser = value;
			}
		}
	}
}
