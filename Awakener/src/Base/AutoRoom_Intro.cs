/*
 * Holds references to the Intro room's six objects, filled by name under the scope "Intro" in
 * Setup before SetRefs runs, and declares empty virtual handlers for room loading, per-frame
 * execution and interaction with three of those objects. The fields are skipped by XmlSerializer,
 * and Room_Intro is registered as the subtype for XML and protobuf-net.
 */
#pragma warning disable 0168
#pragma warning disable 1591
namespace Awakener.Base
{
	using Mivivex.XAGE.Global;
	using System.Xml.Serialization;
	
	[XmlInclude(typeof(Room_Intro))]
	[ProtoBuf.ProtoInclude(9999, typeof(Room_Intro))]
	[ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
	public class AutoRoom_Intro : GlobalCatcher
	{
		[XmlIgnore]
		public IObject oTitle;
		[XmlIgnore]
		public IObject oAwakener;
		[XmlIgnore]
		public IObject oNewgame;
		[XmlIgnore]
		public IObject oContinue;
		[XmlIgnore]
		public IObject oQuit;
		[XmlIgnore]
		public IObject oPorted;
		public enum Floor
		{
			None = 0,
		}
		
		public void Setup(IXAGEngine xe, IGameContent gc)
		{
			this.oTitle = gc.GetObject("Intro", "oTitle");
			this.oAwakener = gc.GetObject("Intro", "oAwakener");
			this.oNewgame = gc.GetObject("Intro", "oNewgame");
			this.oContinue = gc.GetObject("Intro", "oContinue");
			this.oQuit = gc.GetObject("Intro", "oQuit");
			this.oPorted = gc.GetObject("Intro", "oPorted");
			this.SetRefs(xe, gc);
		}
		public virtual void room_Load(){}
		public virtual void room_FirstLoad(){}
		public virtual void oNewgame_Interact(){}
		public virtual void oContinue_Interact(){}
		public virtual void oQuit_Interact(){}
		public virtual void room_RepExec(){}
		public AutoRoom_Intro() { }
	} // end AutoRoom_Intro
} // end Awakener.Base
