/*
 * Serves as the serializable base for the dChanter dialog script. Setup hands the engine and
 * content to SetRefs, and its five option hooks, option1 to option4 plus optionS, do nothing
 * unless a subclass overrides them.
 */
namespace Awakener.Base
{
	using Mivivex.XAGE;
	using Mivivex.XAGE.Core;
	using Mivivex.XAGE.Global;
	using ProtoBuf;
	using System.Xml.Serialization;
	
	/// <summary>
	/// Tag 1 lets protobuf-net keep Dialog_dChanter instances intact through this base type.
	/// </summary>
	[ProtoContract(ImplicitFields=ImplicitFields.AllFields),ProtoInclude(1, typeof(Dialog_dChanter)),XmlInclude(typeof(Dialog_dChanter))]public class AutoDialog_dChanter : GlobalCatcher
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
		public virtual void option4()
		{
		}
		public virtual void optionS()
		{
		}
	}
}
