/*
 * Holds a save-game action with a slot item and an id item. It is summarized with both texts and
 * stored as tag, slot, id and type string.
 */
using System.IO;

namespace Mivivex.XAGE.Global;

public class ActionIoSaveGame : GAction
{
	public const int BIC = 530;

	public AItem slot = null;

	public AItem saveID = null;

	public ActionIoSaveGame() : base("SAVEGAME") { }

	public override string getID
	{
		// A slot of 2 and id "a" give "Save Game (pos. 2 with ID a)"; each unset item shows its
		// own placeholder.
		get
		{
			var slotText = "<Slot>";
			if (slot != null)
				slotText = slot.ToString();

			var saveIDText = "<SaveID>";
			if (saveID != null)
				saveIDText = saveID.ToString();

			return "Save Game (pos. " + slotText + " with ID " + saveIDText + ")";
		}
	}

	public ActionIoSaveGame(BinaryReader br)
	{
		slot = AItem.CreateFromBinary(br);
		saveID = AItem.CreateFromBinary(br);
		type = br.ReadString();
	}

	/// <summary>
	/// Null items become plain AItems before writing, keeping both items in the record.
	/// </summary>
	public override void WriteToBinary(BinaryWriter bw)
	{
		bw.Write(BIC);
		if (slot == null)
			slot = new();

		slot.WriteToBinary(bw);
		if (saveID == null)
			saveID = new();

		saveID.WriteToBinary(bw);
		if (type == null)
			type = string.Empty;

		bw.Write(type);
	}
}
