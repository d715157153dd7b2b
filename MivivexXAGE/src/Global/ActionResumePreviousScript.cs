/*
 * Holds an action where one character resumes its previous script. It is summarized with that
 * character's objectID and stored as tag, character item and type string.
 */
using System.IO;

namespace Mivivex.XAGE.Global;

public class ActionResumePreviousScript : GAction
{
	public const int BIC = 538;

	public AItemObject scriptRunner = null;

	public ActionResumePreviousScript() : base("RESUMEPREVIOUSSCRIPT") { }

	public override string getID
	{
		// Runner "hero" gives "hero resumes previous script"; with no runner the line shows
		// "<character>".
		get
		{
			var runnerID = "<character>";
			if (scriptRunner != null)
				runnerID = scriptRunner.objectID;

			return runnerID + " resumes previous script";
		}
	}

	public ActionResumePreviousScript(BinaryReader br)
	{
		scriptRunner = (AItemObject)AItem.CreateFromBinary(br);
		type = br.ReadString();
	}

	/// <summary>
	/// A null runner is written as a default object and kept in the field.
	/// </summary>
	public override void WriteToBinary(BinaryWriter bw)
	{
		bw.Write(BIC);
		if (scriptRunner == null)
			scriptRunner = new();

		scriptRunner.WriteToBinary(bw);
		if (type == null)
			type = string.Empty;

		bw.Write(type);
	}
}
