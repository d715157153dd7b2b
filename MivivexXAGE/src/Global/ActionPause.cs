/*
 * Holds a pause of a given length. It is summarized through GlobalStringHelper.GetPauseString and
 * stored as tag, pause item and type string.
 */
using System.IO;

namespace Mivivex.XAGE.Global;

public class ActionPause : GAction
{
	public const int BIC = 534;

	public AItemBasicFloat pause = null;

	public ActionPause() : base("PAUSE") { pause = new(); }

	public override string getID
	{
		get
		{
			// pause must be non-null here; its float text is passed with false, e.g. a length of 2
			// is passed as "2".
			var pauseText = pause.fVal.ToString();
			if (pauseText == string.Empty)
				pauseText = "?";

			return GlobalStringHelper.GetPauseString(pauseText, false);
		}
	}

	public ActionPause(BinaryReader br)
	{
		pause = (AItemBasicFloat)AItem.CreateFromBinary(br);
		type = br.ReadString();
	}

	/// <summary>
	/// A null pause is written as a default float item and kept.
	/// </summary>
	public override void WriteToBinary(BinaryWriter bw)
	{
		bw.Write(BIC);
		if (pause == null)
			pause = new();

		pause.WriteToBinary(bw);
		if (type == null)
			type = string.Empty;

		bw.Write(type);
	}
}
