/*
 * Holds a script call made by a character, with an optional clear flag and a list of parameter
 * items. It produces a readable summary, call text through GetAsAgsCode and GetParametersString,
 * and a binary form. That form is tag, runner, clear flag, script, each parameter item, the exit
 * tag, then the type string. The reader picks each parameter's class from its tag, so every
 * parameter kind written must be one the switch handles.
 */
using System.Collections.Generic;
using System.IO;

namespace Mivivex.XAGE.Global;

public class ActionRunScript : GAction
{
	public const int BIC = 541;

	public AItemObject scriptRunner = null;

	/// <summary>
	/// Marked optional for XNA content serialization, so content without this element still loads
	/// and leaves clear null.
	/// </summary>
	[Microsoft.Xna.Framework.Content.ContentSerializer(Optional = true)]
	public AItemBasicBool clear = null;

	public AItemScript script = null;

	/// <summary>
	/// Parameter items in call order; the summary, GetParametersString and WriteToBinary all walk
	/// this list.
	/// </summary>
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
			// A clear flag set to true inserts " new", e.g. "hero runs new script intro()".
			if (clear != null && clear.bVal)
				newText = " new";

			var summary = runnerID + " runs" + newText + " script " + scriptID;
			// Each parameter is followed by ", " and the trailing comma is trimmed, e.g.
			// parameters 1 and 2 give "hero runs script intro(1, 2)", and an empty list gives
			// "intro()".
			if (paramaters != null)
			{
				summary += "(";
				foreach (var aitem in paramaters)
					summary = summary + aitem + ", ";

				summary = summary.Trim().Trim([',']);
				summary += ")";
			}
			return summary;
		}
	}

	/// <summary>
	/// Builds roomID.scriptID(parameters);, e.g. room "r1", script "intro" and parameters 1, 2 give
	/// "r1.intro(1, 2);". Without a script it returns an error marker string instead of throwing.
	/// </summary>
	public string GetAsAgsCode()
	{
		if (script == null)
			return "ERROR-GetAsAgsCode (ActionRunScript)";

		return script.roomID + "." + script.scriptID + "(" + GetParametersString(paramaters) + ");";
	}

	/// <summary>
	/// Joins items with ", " and then trims the trailing space and comma, the same way the summary
	/// does; the list must not be null.
	/// </summary>
	public static string GetParametersString(List<AItem> paramaters)
	{
		var joined = string.Empty;
		foreach (var aitem in paramaters)
			joined = joined + aitem + ", ";

		return joined.Trim().Trim([',']);
	}

	/// <summary>
	/// Reads runner, clear and script as single items, then the parameter list up to the exit tag,
	/// then the type string.
	/// </summary>
	public ActionRunScript(BinaryReader br)
	{
		scriptRunner = (AItemObject)AItem.CreateFromBinary(br);
		clear = (AItemBasicBool)AItem.CreateFromBinary(br);
		script = (AItemScript)AItem.CreateFromBinary(br);
		// Each parameter is read by its tag; unknown tags add nothing and read no body, and 99999
		// ends the list.
		paramaters = new();
		var done = false;
		while (!done)
		{
			var tag = br.ReadInt32();
			// Each case builds the item class whose BIC matches the tag, and that item reads its
			// own body from the point where the tag ended.
			switch (tag)
			{
				case AItemBasicBool.BIC:
					paramaters.Add(new AItemBasicBool(br));
					break;
				case AItemBasicByte.BIC:
					paramaters.Add(new AItemBasicByte(br));
					break;
				case AItemBasicFloat.BIC:
					paramaters.Add(new AItemBasicFloat(br));
					break;
				case AItemBasicInt.BIC:
					paramaters.Add(new AItemBasicInt(br));
					break;
				case AItemBasicRGBA.BIC:
					paramaters.Add(new AItemBasicRGBA(br));
					break;
				case AItemBasicString.BIC:
					paramaters.Add(new AItemBasicString(br));
					break;
				case AItemBracketOpen.BIC:
					paramaters.Add(new AItemBracketOpen(br));
					break;
				case AItemBracketClose.BIC:
					paramaters.Add(new AItemBracketClose(br));
					break;
				case AItemCondition.BIC:
					paramaters.Add(new AItemCondition(br));
					break;
				case AItemConversation.BIC:
					paramaters.Add(new AItemConversation(br));
					break;
				case AItemConversationOption.BIC:
					paramaters.Add(new AItemConversationOption(br));
					break;
				case AItemExpression.BIC:
					paramaters.Add(new AItemExpression(br));
					break;
				case AItemGUI.BIC:
					paramaters.Add(new AItemGUI(br));
					break;
				case AItemGUIControl.BIC:
					paramaters.Add(new AItemGUIControl(br));
					break;
				case AItemList.BIC:
					paramaters.Add(new AItemList(br));
					break;
				case AItemObject.BIC:
					paramaters.Add(new AItemObject(br));
					break;
				case AItemOperator.BIC:
					paramaters.Add(new AItemOperator(br));
					break;
				case AItemRoom.BIC:
					paramaters.Add(new AItemRoom(br));
					break;
				case AItemScript.BIC:
					paramaters.Add(new AItemScript(br));
					break;
				case AItemScriptCall.BIC:
					paramaters.Add(new AItemScriptCall(br));
					break;
				case AItemVariable.BIC:
					paramaters.Add(new AItemVariable(br));
					break;
				case AItemVariablePos.BIC:
					paramaters.Add(new AItemVariablePos(br));
					break;
				case AItemVarRef.BIC:
					paramaters.Add(new AItemVarRef(br));
					break;
				case AItemWalkBox.BIC:
					paramaters.Add(new AItemWalkBox(br));
					break;
				case AItemXY.BIC:
					paramaters.Add(new AItemXY(br));
					break;
				case BIC_ExitCollection:
					done = true;
					break;
			}
		}
		type = br.ReadString();
	}

	/// <summary>
	/// The reader dispatches on a tag before each parameter, so each parameter's output must begin
	/// with its own BIC; the exit tag then closes the list.
	/// </summary>
	public override void WriteToBinary(BinaryWriter bw)
	{
		bw.Write(BIC);
		if (scriptRunner == null)
			scriptRunner = new();

		scriptRunner.WriteToBinary(bw);
		if (clear == null)
			clear = new();

		clear.WriteToBinary(bw);
		// A null script becomes a default AItemScript, so after a write GetAsAgsCode no longer
		// takes its error path.
		if (script == null)
			script = new();

		script.WriteToBinary(bw);
		foreach (var aitem in paramaters)
			aitem.WriteToBinary(bw);

		bw.Write(BIC_ExitCollection);
		if (type == null)
			type = string.Empty;

		bw.Write(type);
	}
}
