/*
 * Holds references to the Outro room's two objects, looked up by name under the scope "Outro" in
 * Setup before SetRefs runs, and declares empty virtual handlers that only act when a subclass
 * such as Room_Outro overrides them.
 */
#pragma warning disable 0168
#pragma warning disable 1591
namespace Awakener.Base
{
	using Mivivex.XAGE.Global;
	using System.Xml.Serialization;
	
	[XmlInclude(typeof(Room_Outro))]
	[ProtoBuf.ProtoInclude(9999, typeof(Room_Outro))]
	[ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
	public class AutoRoom_Outro : GlobalCatcher
	{
		[XmlIgnore]
		public IObject oWords;
		[XmlIgnore]
		public IObject oQuit;
		/// <summary>
		/// Only None = 0 here.
		/// </summary>
		public enum Floor
		{
			None = 0,
		}
		
		public void Setup(IXAGEngine xe, IGameContent gc)
		{
			this.oWords = gc.GetObject("Outro", "oWords");
			this.oQuit = gc.GetObject("Outro", "oQuit");
			this.SetRefs(xe, gc);
		}
		public virtual void room_Load(){}
		public virtual void repeatedly_execute_always(){}
		public virtual void room_FirstLoad(){}
		public virtual void oQuit_Interact(){}
		public virtual void room_RepExec(){}
		public AutoRoom_Outro() { }
	} // end AutoRoom_Outro
} // end Awakener.Base
