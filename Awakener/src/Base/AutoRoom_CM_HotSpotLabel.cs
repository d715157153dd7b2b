/*
 * Serves as the serializable base for the CM_HotSpotLabel room script, registered with
 * protobuf-net under tag 9999 and with XmlSerializer. Setup hands the engine and content to
 * SetRefs.
 */
namespace Awakener.Base
{
	using Mivivex.XAGE;
	using Mivivex.XAGE.Core;
	using Mivivex.XAGE.Global;
	using ProtoBuf;
	using System.Xml.Serialization;
	
	[ProtoContract(ImplicitFields=ImplicitFields.AllFields),ProtoInclude(9999, typeof(Room_CM_HotSpotLabel)),XmlInclude(typeof(Room_CM_HotSpotLabel))]public class AutoRoom_CM_HotSpotLabel : GlobalCatcher
	{
		/// <summary>
		/// Holds only None, with the value 0.
		/// </summary>
		public enum Floor
		{
			None = 0,
		}
		public void Setup(IXAGEngine xe, IGameContent gc)
		{
			SetRefs(xe, gc);
		}
		/// <summary>
		/// This virtual method and the next one hide GlobalCatcher's non-virtual forwarders of the
		/// same names. A call made through a GlobalCatcher reference therefore reaches the shared
		/// instance, not any override.
		/// </summary>
		public virtual void HotspotLabelTextSetter()
		{
		}
		public virtual void UpdateHotSpotLabel()
		{
		}
	}
}
