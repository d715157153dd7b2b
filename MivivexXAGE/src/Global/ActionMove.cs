/*
 * Holds a walk command: the walker, a target x and y, and options for walking anywhere, speed,
 * facing direction, a pause afterwards and skipping. The summary shows only walker, target,
 * direction, pause and skip. anywhere and speed travel only through the binary form: tag, the
 * eight items in field order, then the type string.
 */
using System.IO;

namespace Mivivex.XAGE.Global;

public class ActionMove : GAction
{
	public const int BIC = 531;

	public AItemObject walker = null;

	public AItem toX = null;

	public AItem toY = null;

	public AItemBasicBool anywhere = null;

	public AItemBasicFloat speed = null;

	public AItemBasicString direction = null;

	public AItemBasicFloat pause = null;

	public AItemBasicBool skip = null;

	public ActionMove() : base("MOVE") { }

	/// <summary>
	/// Blank or whitespace coordinates turn into "?", e.g. walker "hero", toX "120" and no toY give
	/// "hero moves to 120,?".
	/// </summary>
	public override string getID
	{
		get
		{
			var result = "<character>";
			if (walker != null)
				result = walker.objectID;

			result += " moves to ";
			var x = "";
			var y = "";
			if (toX != null)
				x = toX.ToString();

			if (toY != null)
				y = toY.ToString();

			if (x.Trim() == string.Empty)
				x = "?";

			if (y.Trim() == string.Empty)
				y = "?";

			result = result + x + "," + y;
			var directionText = "";
			// The facing part needs a direction item with non-empty text, e.g. "left" adds ",
			// faces left".
			if (direction != null && direction.str != string.Empty)
				directionText = direction.str;

			if (directionText != string.Empty)
				result = result + ", faces " + directionText;

			// Only a pause above 0 is added, through GlobalStringHelper.GetPauseString; a skip
			// flag set to true then appends " (skip)".
			if (pause != null && pause.fVal > 0f)
				result += GlobalStringHelper.GetPauseString(pause.fVal.ToString(), true);

			if (skip != null && skip.bVal)
				result += " (skip)";

			return result;
		}
	}

	/// <summary>
	/// Fields are read after the tag in the order written; each non-null item must match its
	/// field's kind or the cast throws.
	/// </summary>
	public ActionMove(BinaryReader br)
	{
		walker = (AItemObject)AItem.CreateFromBinary(br);
		toX = AItem.CreateFromBinary(br);
		toY = AItem.CreateFromBinary(br);
		anywhere = (AItemBasicBool)AItem.CreateFromBinary(br);
		speed = (AItemBasicFloat)AItem.CreateFromBinary(br);
		direction = (AItemBasicString)AItem.CreateFromBinary(br);
		pause = (AItemBasicFloat)AItem.CreateFromBinary(br);
		skip = (AItemBasicBool)AItem.CreateFromBinary(br);
		type = br.ReadString();
	}

	/// <summary>
	/// Every null option becomes a default item before writing, so the record always holds eight
	/// items.
	/// </summary>
	public override void WriteToBinary(BinaryWriter bw)
	{
		bw.Write(BIC);
		if (walker == null)
			walker = new();

		walker.WriteToBinary(bw);
		if (toX == null)
			toX = new();

		toX.WriteToBinary(bw);
		if (toY == null)
			toY = new();

		toY.WriteToBinary(bw);
		if (anywhere == null)
			anywhere = new();

		anywhere.WriteToBinary(bw);
		if (speed == null)
			speed = new();

		speed.WriteToBinary(bw);
		if (direction == null)
			direction = new();

		direction.WriteToBinary(bw);
		if (pause == null)
			pause = new();

		pause.WriteToBinary(bw);
		if (skip == null)
			skip = new();

		skip.WriteToBinary(bw);
		if (type == null)
			type = string.Empty;

		bw.Write(type);
	}
}
