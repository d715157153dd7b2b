/*
 * Serializable base of the inventory module: each hook here does nothing or returns 0, and
 * Room_CM_Inventory overrides them with the inventory behaviour.
 */
namespace Awakener.Base
{
	using Mivivex.XAGE;
	using Mivivex.XAGE.Global;
	using ProtoBuf;
	using System.Xml.Serialization;
	
	/// <summary>
	/// ProtoInclude and XmlInclude let protobuf-net and XmlSerializer write and read a
	/// Room_CM_Inventory through this base type.
	/// </summary>
	[ProtoContract(ImplicitFields=ImplicitFields.AllFields),ProtoInclude(9999, typeof(Room_CM_Inventory)),XmlInclude(typeof(Room_CM_Inventory))]public class AutoRoom_CM_Inventory : GlobalCatcher
	{
		public enum Floor
		{
			None = 0,
		}
		public void Setup(IXAGEngine xe, IGameContent gc)
		{
			SetRefs(xe, gc);
		}
		/// <summary>
		/// AutoRoom_GLOBAL forwards to these. They hide GlobalCatcher's forwarders of the same
		/// name, which call back into AutoRoom_GLOBAL.
		/// </summary>
		public virtual void InventoryGraphicSelect()
		{
		}
		public virtual void SelectInventory(IInventoryItem item)
		{
		}
		public virtual void DeSelectInventory()
		{
		}
		public virtual int GetActiveInventoryPosition()
		{
			// The override returns -1 instead when no item is active.
			return 0;
		}
		public virtual void SelectNextInventoryItem()
		{
		}
		public virtual void SelectPreviousInventoryItem()
		{
		}
		public virtual void TransitionInventoryVisible()
		{
		}
		public virtual void TransitionInventoryInvisible()
		{
		}
	}
}
