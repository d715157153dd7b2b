/*
 * Holds a wait-until-timer action naming one timer item. The summary shows the timer or a
 * placeholder, and the binary form is tag, timer item and type string.
 */
using System.IO;

namespace Mivivex.XAGE.Global;

public class ActionPauseUntilTE : GAction
{
	public const int BIC = 535;

	public AItem timerID = null;

	public ActionPauseUntilTE() : base("PAUSETE") { timerID = new AItemBasicString(); }

	public override string getID
	{
		get
		{
			var timerText = "<timerID>";
			// A timer item whose text is empty counts as unset and shows "<timerID>".
			if (timerID != null && timerID.ToString() != string.Empty)
				timerText = timerID.ToString();

			return "Pauses until timer " + timerText + " has expired";
		}
	}

	public ActionPauseUntilTE(BinaryReader br)
	{
		timerID = AItem.CreateFromBinary(br);
		type = br.ReadString();
	}

	/// <summary>
	/// The field is typed AItem, so a null timer is written as a plain AItem rather than the
	/// AItemBasicString the parameterless constructor uses.
	/// </summary>
	public override void WriteToBinary(BinaryWriter bw)
	{
		bw.Write(BIC);
		if (timerID == null)
			timerID = new();

		timerID.WriteToBinary(bw);
		if (type == null)
			type = string.Empty;

		bw.Write(type);
	}
}
