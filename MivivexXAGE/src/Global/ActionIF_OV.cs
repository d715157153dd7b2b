using System.IO;

namespace Mivivex.XAGE.Global;

/// <summary>
/// Compares an object's variable with a literal value rather than with another object.
/// </summary>
public class ActionIF_OV : GAction
{
	public const int BIC = 526;

	public AItemObject obj1 = null;

	public AItemVariable var1 = null;

	public AItemBasicString condition = null;

	public AItemBasicString value = null;

	public ActionIF_OV() : base("IF_OV") { }

	public override string getID
	{
		get
		{
			var text = "<room>";
			var text2 = "<object/character>";
			if (obj1 != null)
			{
				text = obj1.roomID;
				text2 = obj1.objectID;
			}
			var text3 = "<variable>";
			if (var1 != null)
				text3 = Variable.GetReadableVariable(var1.str);

			var text4 = "<condition>";
			if (condition != null)
				text4 = Variable.GetReadableCondition(condition.str);

			// The value is appended via its ToString, and a null value adds nothing.
			return "IF " + text2 + " (" + text + ") 's " + text3 + " is " + text4 + " " + value;
		}
	}

	public ActionIF_OV(BinaryReader br)
	{
		obj1 = (AItemObject)AItem.CreateFromBinary(br);
		var1 = (AItemVariable)AItem.CreateFromBinary(br);
		condition = (AItemBasicString)AItem.CreateFromBinary(br);
		// Read order matches the write order below.
		value = (AItemBasicString)AItem.CreateFromBinary(br);
		type = br.ReadString();
	}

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
