/*
 * Holds an action that gives an inventory item to a character. It is summarized as "<character>
 * gets <inventory>" and stored as tag, adder, inventory and type string.
 */
using System.IO;

namespace Mivivex.XAGE.Global;

public class ActionInventoryAdd : GAction
{
	public const int BIC = 527;

	public AItemObject adder = null;

	public AItemObject inventory = null;

	public ActionInventoryAdd() : base("INVENTORYADD") { }

	/// <summary>
	/// Both sides use only objectID, e.g. adder "hero" and inventory "key" give "hero gets key".
	/// </summary>
	public override string getID
	{
		get
		{
			var characterID = "<character>";
			if (adder != null)
				characterID = adder.objectID;

			var inventoryID = "<inventory>";
			if (inventory != null)
				inventoryID = inventory.objectID;

			return characterID + " gets " + inventoryID;
		}
	}

	public ActionInventoryAdd(BinaryReader br)
	{
		adder = (AItemObject)AItem.CreateFromBinary(br);
		inventory = (AItemObject)AItem.CreateFromBinary(br);
		type = br.ReadString();
	}

	/// <summary>
	/// A null adder or inventory is replaced by a default object before writing, so the reader
	/// always finds two object items.
	/// </summary>
	public override void WriteToBinary(BinaryWriter bw)
	{
		bw.Write(BIC);
		if (adder == null)
			adder = new();

		adder.WriteToBinary(bw);
		if (inventory == null)
			inventory = new();

		inventory.WriteToBinary(bw);
		if (type == null)
			type = string.Empty;

		bw.Write(type);
	}
}
