/*
 * Holds a test of one object's variable against a literal value. It builds a readable summary and
 * stores the action as tag, object, variable, condition, value and type string.
 */
using System.IO;

namespace Mivivex.XAGE.Global;

public class ActionIF_OV : GAction
{
	public const int BIC = 526;

	public AItemObject obj1 = null;

	public AItemVariable var1 = null;

	public AItemBasicString condition = null;

	public AItemBasicString value = null;

	public ActionIF_OV() : base("IF_OV") { }

	/// <summary>
	/// value is appended by string concatenation, so a null value adds nothing and the line ends
	/// after the condition and a space.
	/// </summary>
	public override string getID
	{
		get
		{
			var room1 = "<room>";
			var object1 = "<object/character>";
			if (obj1 != null)
			{
				room1 = obj1.roomID;
				object1 = obj1.objectID;
			}
			var variable1 = "<variable>";
			if (var1 != null)
				variable1 = Variable.GetReadableVariable(var1.str);

			var conditionText = "<condition>";
			if (condition != null)
				conditionText = Variable.GetReadableCondition(condition.str);

			return "IF " + object1 + " (" + room1 + ") 's " + variable1 + " is " + conditionText + " " + value;
		}
	}

	/// <summary>
	/// Reads the same order WriteToBinary writes, starting after the tag; each non-null item must
	/// match its field's kind or the cast throws.
	/// </summary>
	public ActionIF_OV(BinaryReader br)
	{
		obj1 = (AItemObject)AItem.CreateFromBinary(br);
		var1 = (AItemVariable)AItem.CreateFromBinary(br);
		condition = (AItemBasicString)AItem.CreateFromBinary(br);
		value = (AItemBasicString)AItem.CreateFromBinary(br);
		type = br.ReadString();
	}

	/// <summary>
	/// Null fields become default items before writing and stay set afterwards.
	/// </summary>
	public override void WriteToBinary(BinaryWriter bw)
	{
		bw.Write(BIC);
		if (obj1 == null)
			obj1 = new();

		obj1.WriteToBinary(bw);
		if (var1 == null)
			var1 = new();

		var1.WriteToBinary(bw);
		if (condition == null)
			condition = new();

		condition.WriteToBinary(bw);
		if (value == null)
			value = new();

		value.WriteToBinary(bw);
		if (type == null)
			type = string.Empty;

		bw.Write(type);
	}
}
