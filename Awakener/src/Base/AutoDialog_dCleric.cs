/*
 * Serves as the serializable base for the dCleric dialog script. Setup hands the engine and
 * content to SetRefs, and its four option hooks do nothing unless a subclass overrides them.
 */
namespace Awakener.Base
{
	using Mivivex.XAGE;
	using Mivivex.XAGE.Core;
	using Mivivex.XAGE.Global;
	using ProtoBuf;
	using System.Xml.Serialization;
	
	/// <summary>
	/// Tag 1 lets protobuf-net keep Dialog_dCleric instances intact through this base type.
	/// </summary>
	[ProtoContract(ImplicitFields=ImplicitFields.AllFields),ProtoInclude(1, typeof(Dialog_dCleric)),XmlInclude(typeof(Dialog_dCleric))]public class AutoDialog_dCleric : GlobalCatcher
	{
		public void Setup(IXAGEngine xe, IGameContent gc)
		{
			SetRefs(xe, gc);
		}
		public virtual void option1()
		{
		}
		public virtual void option2()
		{
		}
		public virtual void option3()
		{
		}
		public virtual void optionS()
		{
		}
	}
}
