using System.IO;

namespace Mivivex.XAGE.Global;

/// <summary>
/// Compares a variable on one object or character with a variable on another, each identified by
/// room and object ID.
/// </summary>
public class ActionIF_OO : GAction
{
	public const int BIC = 525;

	public AItemObject obj1 = null;

	public AItemVariable var1 = null;

	public AItemBasicString condition = null;

	public AItemObject obj2 = null;

	public AItemVariable var2 = null;

	public ActionIF_OO() : base("IF_OO") { }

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

			var text5 = "<room>";
			var text6 = "<object/character>";
			if (obj2 != null)
			{
				text5 = obj2.roomID;
				text6 = obj2.objectID;
			}
			var text7 = "<variable>";
			if (var2 != null)
				text7 = Variable.GetReadableVariable(var2.str);

			// Example: "IF hero (room1) 's health is greater than guard (room2)'s health", with
			// readable names from Variable.
			return "IF " + text2 + " (" + text + ") 's " + text3 + " is " + text4 + " " + text6 + " (" + text5 + ")'s " + text7;
		}
	}

	public ActionIF_OO(BinaryReader br)
	{
		// The casts assume the stream holds these exact item kinds at these positions; any other
		// kind throws.
		obj1 = (AItemObject)AItem.CreateFromBinary(br);
		var1 = (AItemVariable)AItem.CreateFromBinary(br);
		condition = (AItemBasicString)AItem.CreateFromBinary(br);
		obj2 = (AItemObject)AItem.CreateFromBinary(br);
		var2 = (AItemVariable)AItem.CreateFromBinary(br);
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
		if (obj2 == null)
			obj2 = new();

		obj2.WriteToBinary(bw);
		if (var2 == null)
			var2 = new();

		var2.WriteToBinary(bw);
		if (type == null)
			type = string.Empty;

		bw.Write(type);
	}
}
