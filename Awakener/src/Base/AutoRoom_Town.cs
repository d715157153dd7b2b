/*
 * Holds references to the Town room's twelve objects, eleven hotspots and one walk-behind area,
 * and declares empty virtual handlers for looking at, interacting with and using inventory on most
 * of them, plus room events and walking onto four regions. Setup looks each reference up by name
 * under the scope "Town" and then calls SetRefs. The handlers do nothing unless a subclass such as
 * Room_Town overrides them.
 */
#pragma warning disable 0168
#pragma warning disable 1591
namespace Awakener.Base
{
	using Mivivex.XAGE.Global;
	using System.Xml.Serialization;
	
	/// <summary>
	/// Room_Town is the subtype registered here for XmlSerializer and for protobuf-net, under tag
	/// 9999 as in the other room classes.
	/// </summary>
	[XmlInclude(typeof(Room_Town))]
	[ProtoBuf.ProtoInclude(9999, typeof(Room_Town))]
	[ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
	public class AutoRoom_Town : GlobalCatcher
	{
		[XmlIgnore]
		public IObject oHalberd;
		[XmlIgnore]
		public IObject oDress;
		[XmlIgnore]
		public IObject oFlag;
		[XmlIgnore]
		public IObject oSalt;
		[XmlIgnore]
		public IObject oVender;
		[XmlIgnore]
		public IObject oChip;
		[XmlIgnore]
		public IObject oSoda;
		[XmlIgnore]
		public IObject oLightray;
		[XmlIgnore]
		public IObject oSpell;
		[XmlIgnore]
		public IObject oSpell2;
		[XmlIgnore]
		public IObject oSoda2;
		[XmlIgnore]
		public IObject oDoor;
		/// <summary>
		/// Hotspot fields are filled through GetHotspot rather than GetObject.
		/// </summary>
		[XmlIgnore]
		public IHotSpot hPlant;
		[XmlIgnore]
		public IHotSpot hStatue;
		[XmlIgnore]
		public IHotSpot hDoor;
		[XmlIgnore]
		public IHotSpot hToadstool;
		[XmlIgnore]
		public IHotSpot hBarrel;
		[XmlIgnore]
		public IHotSpot hSign;
		[XmlIgnore]
		public IHotSpot hLamp;
		[XmlIgnore]
		public IHotSpot hSigns;
		[XmlIgnore]
		public IHotSpot hBigsign;
		[XmlIgnore]
		public IHotSpot hTree;
		[XmlIgnore]
		public IHotSpot hOrange;
		[XmlIgnore]
		public IWalkBehind walkBehind1;
		/// <summary>
		/// This Floor has three members, so None is 2 here but 0 in the other room classes; compare
		/// by member name, not by number.
		/// </summary>
		public enum Floor
		{
			Floor = 0,
			FloorVend = 1,
			None = 2,
		}
		
		/// <summary>
		/// Objects, hotspots and the walk-behind each use their own lookup (GetObject, GetHotspot,
		/// GetWalkBehind), all taking the room scope "Town" and the item's name.
		/// </summary>
		public void Setup(IXAGEngine xe, IGameContent gc)
		{
			this.oHalberd = gc.GetObject("Town", "oHalberd");
			this.oDress = gc.GetObject("Town", "oDress");
			this.oFlag = gc.GetObject("Town", "oFlag");
			this.oSalt = gc.GetObject("Town", "oSalt");
			this.oVender = gc.GetObject("Town", "oVender");
			this.oChip = gc.GetObject("Town", "oChip");
			this.oSoda = gc.GetObject("Town", "oSoda");
			this.oLightray = gc.GetObject("Town", "oLightray");
			this.oSpell = gc.GetObject("Town", "oSpell");
			this.oSpell2 = gc.GetObject("Town", "oSpell2");
			this.oSoda2 = gc.GetObject("Town", "oSoda2");
			this.oDoor = gc.GetObject("Town", "oDoor");
			this.hPlant = gc.GetHotspot("Town", "hPlant");
			this.hStatue = gc.GetHotspot("Town", "hStatue");
			this.hDoor = gc.GetHotspot("Town", "hDoor");
			this.hToadstool = gc.GetHotspot("Town", "hToadstool");
			this.hBarrel = gc.GetHotspot("Town", "hBarrel");
			this.hSign = gc.GetHotspot("Town", "hSign");
			this.hLamp = gc.GetHotspot("Town", "hLamp");
			this.hSigns = gc.GetHotspot("Town", "hSigns");
			this.hBigsign = gc.GetHotspot("Town", "hBigsign");
			this.hTree = gc.GetHotspot("Town", "hTree");
			this.hOrange = gc.GetHotspot("Town", "hOrange");
			// The walk-behind is fetched last, just before SetRefs.
			this.walkBehind1 = gc.GetWalkBehind("Town", "walkBehind1");
			this.SetRefs(xe, gc);
		}
		/// <summary>
		/// room_Load, room_AfterFadeIn and repeatedly_execute_always are room-level hooks with
		/// empty bodies, like every handler in this class.
		/// </summary>
		public virtual void room_Load(){}
		public virtual void repeatedly_execute_always(){}
		public virtual void oHalberd_Interact(){}
		public virtual void room_AfterFadeIn(){}
		/// <summary>
		/// region1 to region4 have no fields here; only these WalksOnto handlers refer to them.
		/// </summary>
		public virtual void region1_WalksOnto(){}
		public virtual void region2_WalksOnto(){}
		public virtual void region3_WalksOnto(){}
		public virtual void oSalt_Interact(){}
		public virtual void oSalt_Look(){}
		public virtual void hPlant_Interact(){}
		/// <summary>
		/// UseInv handlers take no arguments, so the item being used is not passed to them.
		/// </summary>
		public virtual void oVender_UseInv(){}
		public virtual void hStatue_Interact(){}
		public virtual void hDoor_Interact(){}
		public virtual void oFlag_Interact(){}
		public virtual void oFlag_UseInv(){}
		public virtual void hStatue_UseInv(){}
		public virtual void region4_WalksOnto(){}
		public virtual void oSoda_Interact(){}
		public virtual void hDoor_Look(){}
		public virtual void hDoor_UseInv(){}
		public virtual void hStatue_Look(){}
		public virtual void hPlant_Look(){}
		public virtual void hPlant_UseInv(){}
		public virtual void hToadstool_Look(){}
		public virtual void hToadstool_Interact(){}
		public virtual void hToadstool_UseInv(){}
		public virtual void hBarrel_Interact(){}
		public virtual void hBarrel_Look(){}
		public virtual void hBarrel_UseInv(){}
		public virtual void hSign_Interact(){}
		public virtual void hSign_Look(){}
		public virtual void hSign_UseInv(){}
		public virtual void hLamp_Interact(){}
		public virtual void hLamp_Look(){}
		public virtual void hLamp_UseInv(){}
		public virtual void hSigns_Interact(){}
		public virtual void hSigns_Look(){}
		public virtual void hSigns_UseInv(){}
		public virtual void hBigsign_Interact(){}
		public virtual void hBigsign_Look(){}
		public virtual void hBigsign_UseInv(){}
		public virtual void hTree_Interact(){}
		public virtual void hTree_Look(){}
		public virtual void hTree_UseInv(){}
		public virtual void hOrange_Interact(){}
		public virtual void hOrange_Look(){}
		public virtual void hOrange_UseInv(){}
		public virtual void oDress_Interact(){}
		public virtual void oDress_Look(){}
		public virtual void oDress_UseInv(){}
		public virtual void oChip_Interact(){}
		public virtual void oChip_Look(){}
		public virtual void oChip_UseInv(){}
		public virtual void oSalt_UseInv(){}
		public virtual void oSoda_Look(){}
		public virtual void oSoda_UseInv(){}
		public virtual void oVender_Interact(){}
		public virtual void oVender_Look(){}
		public virtual void oHalberd_Look(){}
		public virtual void oHalberd_UseInv(){}
		public virtual void oFlag_Look(){}
		/// <summary>
		/// Public parameterless constructor, needed by XmlSerializer to create instances.
		/// </summary>
		public AutoRoom_Town() { }
	} // end AutoRoom_Town
} // end Awakener.Base
