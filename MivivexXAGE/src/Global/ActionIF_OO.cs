/*
 * Holds a comparison between a variable of one object and a variable of another, with a condition
 * item in between. The summary renders variable names and the condition through Variable's
 * readable helpers. The stream holds the tag, the five items in field order, then the type string.
 */
using System.IO;

namespace Mivivex.XAGE.Global;

public class ActionIF_OO : GAction
{
	public const int BIC = 525;

	public AItemObject obj1 = null;

	public AItemVariable var1 = null;

	public AItemBasicString condition = null;

	public AItemObject obj2 = null;

	public AItemVariable var2 = null;

	public ActionIF_OO() : base("IF_OO") { }

	/// <summary>
	/// Each side falls back to placeholders on its own, e.g. obj1 "door" in room "hall" with
	/// everything else unset gives "IF door (hall) 's &lt;variable&gt; is &lt;condition&gt;
	/// &lt;object/character&gt; (&lt;room&gt;)'s &lt;variable&gt;".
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

			var room2 = "<room>";
			var object2 = "<object/character>";
			if (obj2 != null)
			{
				room2 = obj2.roomID;
				object2 = obj2.objectID;
			}
			var variable2 = "<variable>";
			if (var2 != null)
				variable2 = Variable.GetReadableVariable(var2.str);

			return "IF " + object1 + " (" + room1 + ") 's " + variable1 + " is " + conditionText + " " + object2 + " (" + room2 + ")'s " + variable2;
		}
	}

	/// <summary>
	/// Each item is cast to its field's kind, so a stored non-null item of another kind makes the
	/// cast throw InvalidCastException.
	/// </summary>
	public ActionIF_OO(BinaryReader br)
	{
		obj1 = (AItemObject)AItem.CreateFromBinary(br);
		var1 = (AItemVariable)AItem.CreateFromBinary(br);
		condition = (AItemBasicString)AItem.CreateFromBinary(br);
		obj2 = (AItemObject)AItem.CreateFromBinary(br);
		var2 = (AItemVariable)AItem.CreateFromBinary(br);
		type = br.ReadString();
	}

	/// <summary>
	/// Missing items are written as defaults and kept in the fields, so the five-item order the
	/// reader expects is always met.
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
