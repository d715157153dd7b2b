using System.Collections.Generic;
using System.IO;

namespace Mivivex.XAGE.Global;

/// <summary>
/// Calls a script for a character with a list of typed parameters, which may be empty.
/// </summary>
public class ActionRunScript : GAction
{
	public const int BIC = 541;

	public AItemObject scriptRunner = null;

	/// <summary>
	/// Optional for content serialization, so content written without clear still loads, leaving it
	/// null.
	/// </summary>
	[Microsoft.Xna.Framework.Content.ContentSerializer(Optional = true)]
	public AItemBasicBool clear = null;

	public AItemScript script = null;

	public List<AItem> paramaters = new();

	public ActionRunScript() : base("RUNSCRIPT") { }

	public override string getID
	{
		get
		{
			var runnerID = "<character>";
			if (scriptRunner != null)
			{
				runnerID = scriptRunner.objectID;
			}
			var scriptID = "<script>";
			if (script != null)
			{
				scriptID = script.scriptID;
			}
			var newText = string.Empty;
			if (clear != null && clear.bVal)
				newText = " new";

			var summary = runnerID + " runs" + newText + " script " + scriptID;
			// paramaters starts as an empty list, so "()" is always appended unless it is set to
			// null.
			if (paramaters != null)
			{
				summary += "(";
				foreach (var aitem in paramaters)
					summary = summary + aitem + ", ";

				// Trim first removes the trailing space, then the comma; for "a, b, " the result
				// is "a, b".
				summary = summary.Trim().Trim([',']);
				summary += ")";
			}
			return summary;
		}
	}

	/// <summary>
	/// Builds a call such as "room1.Open(a, b);" from the script's room and ID.
	/// </summary>
	public string GetAsAgsCode()
	{
		if (script == null)
			return "ERROR-GetAsAgsCode (ActionRunScript)";

		return script.roomID + "." + script.scriptID + "(" + GetParametersString(paramaters) + ");";
	}

	public static string GetParametersString(List<AItem> paramaters)
	{
		var joined = string.Empty;
		foreach (var aitem in paramaters)
			joined = joined + aitem + ", ";

		return joined.Trim().Trim([',']);
	}

	public ActionRunScript(BinaryReader br)
	{
		scriptRunner = (AItemObject)AItem.CreateFromBinary(br);
		clear = (AItemBasicBool)AItem.CreateFromBinary(br);
		script = (AItemScript)AItem.CreateFromBinary(br);
		// Each parameter is read by its tag; unknown tags add nothing and read no body, and 99999
		// ends the list.
		paramaters = new();
		var flag = false;
		while (!flag)
		{
			var num = br.ReadInt32();
			var num2 = num;
			switch (num2)
			{
				case 2:
					paramaters.Add(new AItemBasicBool(br));
					break;
				case 3:
					paramaters.Add(new AItemBasicByte(br));
					break;
				case 4:
					paramaters.Add(new AItemBasicFloat(br));
					break;
				case 5:
					paramaters.Add(new AItemBasicInt(br));
					break;
				case 6:
					paramaters.Add(new AItemBasicRGBA(br));
					break;
				case 7:
					paramaters.Add(new AItemBasicString(br));
					break;
				case 9:
					paramaters.Add(new AItemBracketOpen(br));
					break;
				case 8:
					paramaters.Add(new AItemBracketClose(br));
					break;
				case 10:
					paramaters.Add(new AItemCondition(br));
					break;
				case 11:
					paramaters.Add(new AItemConversation(br));
					break;
				case 12:
					paramaters.Add(new AItemConversationOption(br));
					break;
				case 13:
					paramaters.Add(new AItemExpression(br));
					break;
				case 14:
					paramaters.Add(new AItemGUI(br));
					break;
				case 15:
					paramaters.Add(new AItemGUIControl(br));
					break;
				case 16:
					paramaters.Add(new AItemList(br));
					break;
				case 17:
					paramaters.Add(new AItemObject(br));
					break;
				case 18:
					paramaters.Add(new AItemOperator(br));
					break;
				case 19:
					paramaters.Add(new AItemRoom(br));
					break;
				case 20:
					paramaters.Add(new AItemScript(br));
					break;
				case 21:
					paramaters.Add(new AItemScriptCall(br));
					break;
				case 22:
					paramaters.Add(new AItemVariable(br));
					break;
				case 23:
					paramaters.Add(new AItemVariablePos(br));
					break;
				case 24:
					paramaters.Add(new AItemVarRef(br));
					break;
				case 25:
					paramaters.Add(new AItemWalkBox(br));
					break;
				case 26:
					paramaters.Add(new AItemXY(br));
					break;
				case 99999:
					flag = true;
					break;
			}
		}
		type = br.ReadString();
	}

	public override void WriteToBinary(BinaryWriter bw)
	{
		bw.Write(BIC);
		if (scriptRunner == null)
			scriptRunner = new();

		scriptRunner.WriteToBinary(bw);
		if (clear == null)
			clear = new();

		clear.WriteToBinary(bw);
		if (script == null)
			script = new();

		script.WriteToBinary(bw);
		// Each parameter writes its own tag first, which is what the reader's switch reads.
		foreach (var aitem in paramaters)
			aitem.WriteToBinary(bw);

		// End marker that stops the parameter loop on read.
		bw.Write(BIC_ExitCollection);
		if (type == null)
			type = string.Empty;

		bw.Write(type);
	}
}
