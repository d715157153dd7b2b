/*
 * Holds a stop-music action with no settings; its summary is fixed and its binary form is just the
 * tag and the type string.
 */
using System.IO;

namespace Mivivex.XAGE.Global;

public class ActionMusicStop : GAction
{
	public const int BIC = 533;

	public ActionMusicStop() : base("MUSICSTOP") { }

	public override string getID => "Stop Music";

	/// <summary>
	/// Reads only the type string, which is all that follows the tag.
	/// </summary>
	public ActionMusicStop(BinaryReader br)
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
