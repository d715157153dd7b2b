#pragma warning disable 0168
#pragma warning disable 1591
namespace Awakener.Base
{
	using Mivivex.XAGE.Global;
	using System.Xml.Serialization;
	
	/// <summary>
	/// XmlInclude and ProtoInclude register Room_GLOBAL as a known subtype, so XmlSerializer and
	/// protobuf-net can write and read a Room_GLOBAL instance held through this base type; 9999 is
	/// the protobuf tag for that subtype and must stay unique within this contract.
	/// ImplicitFields.AllFields lets protobuf-net number the fields itself, without a ProtoMember
	/// on each.
	/// </summary>
	[XmlInclude(typeof(Room_GLOBAL))]
	[ProtoBuf.ProtoInclude(9999, typeof(Room_GLOBAL))]
	[ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
	public class AutoRoom_GLOBAL : GlobalBase
	{
		/// <summary>
		/// Every reference field here is marked XmlIgnore, so XmlSerializer skips it; the fields
		/// get their values from Setup, not from XML.
		/// </summary>
		[XmlIgnore]
		public ICharacter AGS_GlobalVariables;
		[XmlIgnore]
		public ICharacter cFadi;
		[XmlIgnore]
		public ICharacter cGuard;
		[XmlIgnore]
		public ICharacter cPigeon;
		[XmlIgnore]
		public ICharacter cSnacks;
		[XmlIgnore]
		public ICharacter cAunt;
		[XmlIgnore]
		public ICharacter cAssassin;
		[XmlIgnore]
		public ICharacter cMerchant;
		[XmlIgnore]
		public ICharacter cCleric;
		[XmlIgnore]
		public ICharacter cSleeper;
		[XmlIgnore]
		public ICharacter cStatue;
		[XmlIgnore]
		public ICharacter cPoron;
		[XmlIgnore]
		public ICharacter cImp;
		[XmlIgnore]
		public ICharacter cDeity;
		[XmlIgnore]
		public ICharacter cBarrel;
		[XmlIgnore]
		public ICharacter cWraith;
		[XmlIgnore]
		public ICharacter cNar;
		[XmlIgnore]
		public IInventoryItem iSalt;
		[XmlIgnore]
		public IInventoryItem iFlag;
		[XmlIgnore]
		public IInventoryItem iHalberd;
		[XmlIgnore]
		public IInventoryItem iChip;
		[XmlIgnore]
		public IInventoryItem iCola;
		[XmlIgnore]
		public IInventoryItem iPennies;
		[XmlIgnore]
		public IInventoryItem iDollar;
		[XmlIgnore]
		public IInventoryItem iSpirit;
		[XmlIgnore]
		public IInventoryItem iDagger;
		[XmlIgnore]
		public IInventoryItem iNote;
		[XmlIgnore]
		public IGUI CURSOR;
		[XmlIgnore]
		public IGUI gHotspot;
		[XmlIgnore]
		public ILabel HotspotLabel;
		[XmlIgnore]
		public IGUI gGuibar;
		[XmlIgnore]
		public IInvWindow InventoryWindow1;
		[XmlIgnore]
		public IButton ButtonPause;
		[XmlIgnore]
		public IGUI gDialogs;
		[XmlIgnore]
		public IGUI gMenu;
		[XmlIgnore]
		public IButton btnLoad;
		[XmlIgnore]
		public IButton btnSave;
		[XmlIgnore]
		public IButton btnNewGame;
		[XmlIgnore]
		public IButton btnDisplayMode;
		[XmlIgnore]
		public IButton btnToggleFullScreen;
		[XmlIgnore]
		public IButton btnAccept;
		[XmlIgnore]
		public IButton btnCancel;
		[XmlIgnore]
		public ILabel lblDisplayMode;
		[XmlIgnore]
		public IButton btnQuit;
		[XmlIgnore]
		public ILabel lblFullScreen;
		[XmlIgnore]
		public IDialog dGuard;
		[XmlIgnore]
		public IDialog dSnacks;
		[XmlIgnore]
		public IDialog dAunt1;
		[XmlIgnore]
		public IDialog dAunt2;
		[XmlIgnore]
		public IDialog dAssassin;
		[XmlIgnore]
		public IDialog dChanter;
		[XmlIgnore]
		public IDialog dCleric;
		[XmlIgnore]
		public IDialog dStatue;
		[XmlIgnore]
		public IDialog dPoron;
		[XmlIgnore]
		public IDialog dImp;
		/// <summary>
		/// The room fields from here to the constructor are not set in Setup; they stay null until
		/// something else assigns them.
		/// </summary>
		[XmlIgnore]
		public Room_GLOBAL GLOBAL;
		/// <summary>
		/// Every inventory call forwarded at the end of this class lands on this field.
		/// </summary>
		[XmlIgnore]
		public Room_CM_Inventory CM_Inventory;
		[XmlIgnore]
		public Room_CM_HotSpotLabel CM_HotSpotLabel;
		[XmlIgnore]
		public Room_Town Town;
		[XmlIgnore]
		public Room_Intro Intro;
		[XmlIgnore]
		public Room_Outro Outro;
		/// <summary>
		/// XmlSerializer needs a public parameterless constructor to create instances when reading.
		/// </summary>
		public AutoRoom_GLOBAL() { }
		/// <summary>
		/// This Floor has the single member None = 0; AutoRoom_Town declares its own Floor in which
		/// None is 2.
		/// </summary>
		public enum Floor
		{
			None = 0,
		}
		
		/// <summary>
		/// Characters are looked up by scope and name, dialogues by scope, owning character name
		/// and dialogue name, and inventory items and GUIs by name alone.
		/// </summary>
		public void Setup(IXAGEngine xe, IGameContent gc)
		{
			this.AGS_GlobalVariables = gc.GetCharacter("GLOBAL", "AGS_GlobalVariables");
			this.cFadi = gc.GetCharacter("GLOBAL", "cFadi");
			this.cGuard = gc.GetCharacter("GLOBAL", "cGuard");
			// Each dialogue is fetched under the character that owns it; cAunt owns two, dAunt1
			// and dAunt2.
			this.dGuard = gc.GetDialogue("GLOBAL", "cGuard", "dGuard");
			this.cPigeon = gc.GetCharacter("GLOBAL", "cPigeon");
			this.cSnacks = gc.GetCharacter("GLOBAL", "cSnacks");
			this.dSnacks = gc.GetDialogue("GLOBAL", "cSnacks", "dSnacks");
			this.cAunt = gc.GetCharacter("GLOBAL", "cAunt");
			this.dAunt1 = gc.GetDialogue("GLOBAL", "cAunt", "dAunt1");
			this.dAunt2 = gc.GetDialogue("GLOBAL", "cAunt", "dAunt2");
			this.cAssassin = gc.GetCharacter("GLOBAL", "cAssassin");
			this.dAssassin = gc.GetDialogue("GLOBAL", "cAssassin", "dAssassin");
			this.cMerchant = gc.GetCharacter("GLOBAL", "cMerchant");
			// dChanter is looked up under cMerchant, so the owner name passed here must match the
			// content's owner, not the dialogue's name.
			this.dChanter = gc.GetDialogue("GLOBAL", "cMerchant", "dChanter");
			this.cCleric = gc.GetCharacter("GLOBAL", "cCleric");
			this.dCleric = gc.GetDialogue("GLOBAL", "cCleric", "dCleric");
			this.cSleeper = gc.GetCharacter("GLOBAL", "cSleeper");
			this.cStatue = gc.GetCharacter("GLOBAL", "cStatue");
			this.dStatue = gc.GetDialogue("GLOBAL", "cStatue", "dStatue");
			this.cPoron = gc.GetCharacter("GLOBAL", "cPoron");
			this.dPoron = gc.GetDialogue("GLOBAL", "cPoron", "dPoron");
			this.cImp = gc.GetCharacter("GLOBAL", "cImp");
			this.dImp = gc.GetDialogue("GLOBAL", "cImp", "dImp");
			this.cDeity = gc.GetCharacter("GLOBAL", "cDeity");
			this.cBarrel = gc.GetCharacter("GLOBAL", "cBarrel");
			this.cWraith = gc.GetCharacter("GLOBAL", "cWraith");
			this.cNar = gc.GetCharacter("GLOBAL", "cNar");
			// Unlike characters and dialogues, inventory items take no scope argument.
			this.iSalt = gc.GetInventoryItem("iSalt");
			this.iFlag = gc.GetInventoryItem("iFlag");
			this.iHalberd = gc.GetInventoryItem("iHalberd");
			this.iChip = gc.GetInventoryItem("iChip");
			this.iCola = gc.GetInventoryItem("iCola");
			this.iPennies = gc.GetInventoryItem("iPennies");
			this.iDollar = gc.GetInventoryItem("iDollar");
			this.iSpirit = gc.GetInventoryItem("iSpirit");
			this.iDagger = gc.GetInventoryItem("iDagger");
			this.iNote = gc.GetInventoryItem("iNote");
			this.gHotspot = gc.GetGUI("gHotspot");
			// Controls are fetched only when their GUI was found; if GetGUI gives null,
			// HotspotLabel keeps its default null.
			if (this.gHotspot != null)
			{
				this.HotspotLabel = this.gHotspot.GetControl("HotspotLabel").AsLabel;
			}
			this.gGuibar = gc.GetGUI("gGuibar");
			// Same guard: without gGuibar, InventoryWindow1 and ButtonPause remain null.
			if (this.gGuibar != null)
			{
				this.InventoryWindow1 = this.gGuibar.GetControl("InventoryWindow1").AsInvWindow;
				this.ButtonPause = this.gGuibar.GetControl("ButtonPause").AsButton;
			}
			// No controls are fetched from gDialogs.
			this.gDialogs = gc.GetGUI("gDialogs");
			this.gMenu = gc.GetGUI("gMenu");
			// The ten menu buttons and labels are only looked up when gMenu exists; otherwise each
			// stays null.
			if (this.gMenu != null)
			{
				this.btnLoad = this.gMenu.GetControl("btnLoad").AsButton;
				this.btnSave = this.gMenu.GetControl("btnSave").AsButton;
				this.btnNewGame = this.gMenu.GetControl("btnNewGame").AsButton;
				this.btnDisplayMode = this.gMenu.GetControl("btnDisplayMode").AsButton;
				this.btnToggleFullScreen = this.gMenu.GetControl("btnToggleFullScreen").AsButton;
				this.btnAccept = this.gMenu.GetControl("btnAccept").AsButton;
				this.btnCancel = this.gMenu.GetControl("btnCancel").AsButton;
				this.lblDisplayMode = this.gMenu.GetControl("lblDisplayMode").AsLabel;
				this.btnQuit = this.gMenu.GetControl("btnQuit").AsButton;
				this.lblFullScreen = this.gMenu.GetControl("lblFullScreen").AsLabel;
			}
			// SetRefs runs only after every field above has been assigned.
			this.SetRefs(xe, gc);
		}
		/// <summary>
		/// The virtual methods from here on have empty bodies; calling one on this class does
		/// nothing unless a subclass overrides it.
		/// </summary>
		public virtual void game_start(){}
		public virtual void UpdateHotSpotAndInventory(){}
		public virtual void repeatedly_execute(){}
		public virtual void repeatedly_execute_always(){}
		public virtual void on_key_press(eKeyCode keycode){}
		public virtual void on_mouse_click(MouseButton button){}
		/// <summary>
		/// interface_click identifies the GUI and button by integer, unlike the OnClick handlers
		/// further down, which receive the control or GUI object itself.
		/// </summary>
		public virtual void interface_click(int interfaceVar, int button){}
		public virtual void cGuard_Interact(){}
		public virtual void dialog_request(int req){}
		public virtual void cAssassin_Look(){}
		public virtual void cAssassin_Interact(){}
		public virtual void cMerchant_Look(){}
		public virtual void cMerchant_Interact(){}
		public virtual void cSnacks_Interact(){}
		public virtual void cSnacks_UseInv(){}
		public virtual void cPigeon_Interact(){}
		public virtual void cPigeon_UseInv(){}
		public virtual void cAssassin_UseInv(){}
		public virtual void cMerchant_UseInv(){}
		public virtual void cCleric_Interact(){}
		public virtual void cCleric_UseInv(){}
		public virtual void cImp_Interact(){}
		public virtual void cImp_UseInv(){}
		public virtual void iSalt_Look(){}
		public virtual void iFlag_Look(){}
		public virtual void iHalberd_Look(){}
		public virtual void iChip_Look(){}
		public virtual void iCola_Look(){}
		public virtual void iPennies_Look(){}
		public virtual void iDollar_Look(){}
		public virtual void iSpirit_Look(){}
		public virtual void iDagger_Look(){}
		public virtual void iNote_Look(){}
		public virtual void cAunt_Interact(){}
		public virtual void cSnacks_Look(){}
		public virtual void cGuard_Look(){}
		public virtual void cGuard_UseInv(){}
		public virtual void cPigeon_Look(){}
		public virtual void cAunt_Look(){}
		public virtual void cAunt_UseInv(){}
		public virtual void cCleric_Look(){}
		public virtual void cSleeper_Interact(){}
		public virtual void cSleeper_Look(){}
		public virtual void cSleeper_UseInv(){}
		public virtual void cImp_Look(){}
		public virtual void UpdateFullScreenDisplay(){}
		public virtual void UpdateDisplayStyleDisplay(){}
		/// <summary>
		/// OnClick handlers receive the clicked control (the GUI itself for gGuibar_OnClick) and
		/// the mouse button used.
		/// </summary>
		public virtual void ButtonPause_OnClick(IGUIControl control, MouseButton button){}
		public virtual void gGuibar_OnClick(IGUI theGui, MouseButton button){}
		public virtual void btnLoad_OnClick(IGUIControl control, MouseButton button){}
		public virtual void btnSave_OnClick(IGUIControl control, MouseButton button){}
		public virtual void btnNewGame_OnClick(IGUIControl control, MouseButton button){}
		public virtual void btnDisplayMode_OnClick(IGUIControl control, MouseButton button){}
		public virtual void btnToggleFullScreen_OnClick(IGUIControl control, MouseButton button){}
		public virtual void btnAccept_OnClick(IGUIControl control, MouseButton button){}
		public virtual void btnCancel_OnClick(IGUIControl control, MouseButton button){}
		public virtual void btnQuit_OnClick(IGUIControl control, MouseButton button){}
		/// <summary>
		/// Each method from here passes its call straight through; if CM_Inventory is still null
		/// the call throws NullReferenceException.
		/// </summary>
		public void InventoryGraphicSelect() { CM_Inventory.InventoryGraphicSelect(); }
		public void SelectInventory(IInventoryItem item) { CM_Inventory.SelectInventory(item); }
		public void DeSelectInventory() { CM_Inventory.DeSelectInventory(); }
		/// <summary>
		/// Returns CM_Inventory's result unchanged.
		/// </summary>
		public int GetActiveInventoryPosition() { return CM_Inventory.GetActiveInventoryPosition(); }
		public void SelectNextInventoryItem() { CM_Inventory.SelectNextInventoryItem(); }
		public void SelectPreviousInventoryItem() { CM_Inventory.SelectPreviousInventoryItem(); }
		public void TransitionInventoryVisible() { CM_Inventory.TransitionInventoryVisible(); }
		public void TransitionInventoryInvisible() { CM_Inventory.TransitionInventoryInvisible(); }
		/// <summary>
		/// These two forward to CM_HotSpotLabel, which likewise must be set before they are called.
		/// </summary>
		public void HotspotLabelTextSetter() { CM_HotSpotLabel.HotspotLabelTextSetter(); }
		public void UpdateHotSpotLabel() { CM_HotSpotLabel.UpdateHotSpotLabel(); }
	} // end AutoRoom_GLOBAL
} // end Awakener.Base
