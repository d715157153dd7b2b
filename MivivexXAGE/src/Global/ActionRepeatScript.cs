/*
 * Holds a repeat-script action with no settings, summarized as a fixed line and stored as the tag
 * and the type string.
 */
using System.IO;

namespace Mivivex.XAGE.Global;

public class ActionRepeatScript : GAction
{
	public const int BIC = 537;

	public ActionRepeatScript() : base("REPEATSCRIPT") { }

	public override string getID => "Repeat script";

	/// <summary>
	/// Reads only the type string, which is all that follows the tag.
	/// </summary>
	public ActionRepeatScript(BinaryReader br)
	{
		type = br.ReadString();
	}

	public override void WriteToBinary(BinaryWriter bw)
	{
		bw.Write(BIC);
		if (type == null)
			type = string.Empty;

		bw.Write(type);
	}
}
