/*
 * Holds a load-game action with one slot item. It is summarized with the slot's text and stored as
 * tag, slot and type string.
 */
using System.IO;

namespace Mivivex.XAGE.Global;

public class ActionIoLoadGame : GAction
{
	public const int BIC = 529;

	public AItem slot = null;

	public ActionIoLoadGame() : base("LOADGAME") { }

	/// <summary>
	/// A slot whose text is 3 gives "Load Game (pos. 3)".
	/// </summary>
	public override string getID
	{
		get
		{
			var slotText = "<Slot>";
			if (slot != null)
				slotText = slot.ToString();

			return "Load Game (pos. " + slotText + ")";
		}
	}

	public ActionIoLoadGame(BinaryReader br)
	{
		slot = AItem.CreateFromBinary(br);
		type = br.ReadString();
	}

	/// <summary>
	/// A null slot is written as a plain AItem and kept in the field.
	/// </summary>
	public override void WriteToBinary(BinaryWriter bw)
	{
		bw.Write(BIC);
		if (slot == null)
			slot = new();

		slot.WriteToBinary(bw);
		if (type == null)
			type = string.Empty;

		bw.Write(type);
	}
}
