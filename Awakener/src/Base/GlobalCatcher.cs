namespace Awakener.Base
{
	using Mivivex.XAGE;
	using Mivivex.XAGE.Core;
	using Mivivex.XAGE.Global;
	using ProtoBuf;
	using System.Xml.Serialization;
	
	/// <summary>
	/// Every member hides a GlobalBase member with new and forwards to one shared Room_GLOBAL, so
	/// all script objects see the same characters, items, GUIs and flags.
	/// </summary>
	[ProtoContract(ImplicitFields=ImplicitFields.AllFields)]public class GlobalCatcher : GlobalBase
	{
		/// <summary>
		/// Static and null until SetGlobalRoomInstance runs. Every getter and forwarder
		/// dereferences it, so any access before then throws NullReferenceException.
		/// </summary>
		private static Room_GLOBAL GLI;
		/// <summary>
		/// Must run before any script touches these members. A later call retargets every instance
		/// at once, since the field is shared.
		/// </summary>
		public static void SetGlobalRoomInstance(Room_GLOBAL globalRoomInstance)
		{
			GLI = globalRoomInstance;
		}
		/// <summary>
		/// XmlSerializer needs a public parameterless constructor to rebuild the derived script
		/// objects.
		/// </summary>
		public GlobalCatcher() : base()
		{
		}
		/// <summary>
		/// These hide rather than override, so a call through a GlobalBase-typed reference reaches
		/// the base member, not this forwarder.
		/// </summary>
		public new ICharacter AGS_GlobalVariables
		{
			get
			{
				return GLI.AGS_GlobalVariables;
			}
		}
		public new ICharacter cFadi
		{
			get
			{
				return GLI.cFadi;
			}
		}
		public new ICharacter cGuard
		{
			get
			{
				return GLI.cGuard;
			}
		}
		public new ICharacter cPigeon
		{
			get
			{
				return GLI.cPigeon;
			}
		}
		public new ICharacter cSnacks
		{
			get
			{
				return GLI.cSnacks;
			}
		}
		public new ICharacter cAunt
		{
			get
			{
				return GLI.cAunt;
			}
		}
		public new ICharacter cAssassin
		{
			get
			{
				return GLI.cAssassin;
			}
		}
		public new ICharacter cMerchant
		{
			get
			{
				return GLI.cMerchant;
			}
		}
		public new ICharacter cCleric
		{
			get
			{
				return GLI.cCleric;
			}
		}
		public new ICharacter cSleeper
		{
			get
			{
				return GLI.cSleeper;
			}
		}
		public new ICharacter cStatue
		{
			get
			{
				return GLI.cStatue;
			}
		}
		public new ICharacter cPoron
		{
			get
			{
				return GLI.cPoron;
			}
		}
		public new ICharacter cImp
		{
			get
			{
				return GLI.cImp;
			}
		}
		public new ICharacter cDeity
		{
			get
			{
				return GLI.cDeity;
			}
		}
		public new ICharacter cBarrel
		{
			get
			{
				return GLI.cBarrel;
			}
		}
		public new ICharacter cWraith
		{
			get
			{
				return GLI.cWraith;
			}
		}
		public new ICharacter cNar
		{
			get
			{
				return GLI.cNar;
			}
		}
		public new IInventoryItem iSalt
		{
			get
			{
				return GLI.iSalt;
			}
		}
		public new IInventoryItem iFlag
		{
			get
			{
				return GLI.iFlag;
			}
		}
		public new IInventoryItem iHalberd
		{
			get
			{
				return GLI.iHalberd;
			}
		}
		public new IInventoryItem iChip
		{
			get
			{
				return GLI.iChip;
			}
		}
		public new IInventoryItem iCola
		{
			get
			{
				return GLI.iCola;
			}
		}
		public new IInventoryItem iPennies
		{
			get
			{
				return GLI.iPennies;
			}
		}
		public new IInventoryItem iDollar
		{
			get
			{
				return GLI.iDollar;
			}
		}
		public new IInventoryItem iSpirit
		{
			get
			{
				return GLI.iSpirit;
			}
		}
		public new IInventoryItem iDagger
		{
			get
			{
				return GLI.iDagger;
			}
		}
		public new IInventoryItem iNote
		{
			get
			{
				return GLI.iNote;
			}
		}
		public new IGUI CURSOR
		{
			get
			{
				return GLI.CURSOR;
			}
		}
		public new IGUI gHotspot
		{
			get
			{
				return GLI.gHotspot;
			}
		}
		public new ILabel HotspotLabel
		{
			get
			{
				return GLI.HotspotLabel;
			}
		}
		public new IGUI gGuibar
		{
			get
			{
				return GLI.gGuibar;
			}
		}
		public new IInvWindow InventoryWindow1
		{
			get
			{
				return GLI.InventoryWindow1;
			}
		}
		public new IButton ButtonPause
		{
			get
			{
				return GLI.ButtonPause;
			}
		}
		public new IGUI gDialogs
		{
			get
			{
				return GLI.gDialogs;
			}
		}
		public new IGUI gMenu
		{
			get
			{
				return GLI.gMenu;
			}
		}
		public new IButton btnLoad
		{
			get
			{
				return GLI.btnLoad;
			}
		}
		public new IButton btnSave
		{
			get
			{
				return GLI.btnSave;
			}
		}
		public new IButton btnNewGame
		{
			get
			{
				return GLI.btnNewGame;
			}
		}
		public new IButton btnDisplayMode
		{
			get
			{
				return GLI.btnDisplayMode;
			}
		}
		public new IButton btnToggleFullScreen
		{
			get
			{
				return GLI.btnToggleFullScreen;
			}
		}
		public new IButton btnAccept
		{
			get
			{
				return GLI.btnAccept;
			}
		}
		public new IButton btnCancel
		{
			get
			{
				return GLI.btnCancel;
			}
		}
		public new ILabel lblDisplayMode
		{
			get
			{
				return GLI.lblDisplayMode;
			}
		}
		public new IButton btnQuit
		{
			get
			{
				return GLI.btnQuit;
			}
		}
		public new ILabel lblFullScreen
		{
			get
			{
				return GLI.lblFullScreen;
			}
		}
		public new IDialog dGuard
		{
			get
			{
				return GLI.dGuard;
			}
		}
		public new IDialog dSnacks
		{
			get
			{
				return GLI.dSnacks;
			}
		}
		public new IDialog dAunt1
		{
			get
			{
				return GLI.dAunt1;
			}
		}
		public new IDialog dAunt2
		{
			get
			{
				return GLI.dAunt2;
			}
		}
		public new IDialog dAssassin
		{
			get
			{
				return GLI.dAssassin;
			}
		}
		public new IDialog dChanter
		{
			get
			{
				return GLI.dChanter;
			}
		}
		public new IDialog dCleric
		{
			get
			{
				return GLI.dCleric;
			}
		}
		public new IDialog dStatue
		{
			get
			{
				return GLI.dStatue;
			}
		}
		public new IDialog dPoron
		{
			get
			{
				return GLI.dPoron;
			}
		}
		public new IDialog dImp
		{
			get
			{
				return GLI.dImp;
			}
		}
		/// <summary>
		/// Room accessors hand back whatever instance GLI holds; nothing here creates or caches
		/// rooms.
		/// </summary>
		public new Room_GLOBAL GLOBAL
		{
			get
			{
				return GLI.GLOBAL;
			}
		}
		public new Room_CM_Inventory CM_Inventory
		{
			get
			{
				return GLI.CM_Inventory;
			}
		}
		public new Room_CM_HotSpotLabel CM_HotSpotLabel
		{
			get
			{
				return GLI.CM_HotSpotLabel;
			}
		}
		public new Room_Town Town
		{
			get
			{
				return GLI.Town;
			}
		}
		public new Room_Intro Intro
		{
			get
			{
				return GLI.Intro;
			}
		}
		public new Room_Outro Outro
		{
			get
			{
				return GLI.Outro;
			}
		}
		/// <summary>
		/// Runs against GLI, so an inventory selection changed here is visible to every script
		/// object.
		/// </summary>
		public new void InventoryGraphicSelect()
		{
			GLI.InventoryGraphicSelect();
		}
		public new void SelectInventory(IInventoryItem item)
		{
			GLI.SelectInventory(item);
		}
		public new void DeSelectInventory()
		{
			GLI.DeSelectInventory();
		}
		/// <summary>
		/// Returns whatever position GLI reports, with no range check or fallback added for an
		/// empty inventory.
		/// </summary>
		public new int GetActiveInventoryPosition()
		{
			return GLI.GetActiveInventoryPosition();
		}
		public new void SelectNextInventoryItem()
		{
			GLI.SelectNextInventoryItem();
		}
		public new void SelectPreviousInventoryItem()
		{
			GLI.SelectPreviousInventoryItem();
		}
		public new void TransitionInventoryVisible()
		{
			GLI.TransitionInventoryVisible();
		}
		public new void TransitionInventoryInvisible()
		{
			GLI.TransitionInventoryInvisible();
		}
		public new void HotspotLabelTextSetter()
		{
			GLI.HotspotLabelTextSetter();
		}
		public new void UpdateHotSpotLabel()
		{
			GLI.UpdateHotSpotLabel();
		}
		/// <summary>
		/// XmlSerializer already skips the read-only forwarders. The read-write flags need
		/// XmlIgnore so each derived object doesn't save its own copy of a shared flag and
		/// overwrite GLI's value on load.
		/// </summary>
		[XmlIgnore()]
		public new bool guardtalking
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
		public new bool girltalking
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
		public new bool chipsalted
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
		public new bool pigeonfed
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
		/// Unlike the other flags this is an int, and the setter passes any value through
		/// unchecked.
		/// </summary>
		[XmlIgnore()]
		public new int assassinmessage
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
		public new bool clotheswanted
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
		public new bool impmana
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
		public new bool password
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
		public new bool assassintalk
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
		public new bool saltychip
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
		public new bool guardloser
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
