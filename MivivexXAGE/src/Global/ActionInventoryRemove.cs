/*
 * Holds an action that takes an inventory item from a character. It is summarized as "<character>
 * loses <inventory>" and stored as tag, remover, inventory and type string.
 */
using System.IO;

namespace Mivivex.XAGE.Global;

public class ActionInventoryRemove : GAction
{
	public const int BIC = 528;

	public AItemObject remover = null;

	public AItemObject inventory = null;

	public ActionInventoryRemove() : base("INVENTORYREMOVE") { }

	/// <summary>
	/// Both sides use only objectID, e.g. remover "hero" and inventory "key" give "hero loses key".
	/// </summary>
	public override string getID
	{
		get
		{
			var characterID = "<character>";
			if (remover != null)
				characterID = remover.objectID;

			var inventoryID = "<inventory>";
			if (inventory != null)
				inventoryID = inventory.objectID;

			return characterID + " loses " + inventoryID;
		}
	}

	public ActionInventoryRemove(BinaryReader br)
	{
		remover = (AItemObject)AItem.CreateFromBinary(br);
		inventory = (AItemObject)AItem.CreateFromBinary(br);
		type = br.ReadString();
	}

	/// <summary>
	/// A null remover or inventory is replaced by a default object before writing and kept in the
	/// field.
	/// </summary>
	public override void WriteToBinary(BinaryWriter bw)
	{
		bw.Write(BIC);
		if (remover == null)
			remover = new();

		remover.WriteToBinary(bw);
		if (inventory == null)
			inventory = new();

		inventory.WriteToBinary(bw);
		if (type == null)
			type = string.Empty;

		bw.Write(type);
	}
}
