/*
 * Holds a list of conditions joined by their join words and summarizes them as one IF expression.
 * It stores them as a tagged list closed by the exit tag, followed by the type string.
 */
using System.Collections.Generic;
using System.IO;

namespace Mivivex.XAGE.Global;

public class ActionIF : GAction
{
	public const int BIC = 524;

	public List<AItemCondition> conditions = null;

	public ActionIF() : base("IF") { conditions = new List<AItemCondition>(); }

	/// <summary>
	/// A condition's join word goes before it only when non-empty, e.g. conditions A and B with
	/// join "AND" on B give "IF (A AND B)".
	/// </summary>
	public override string getID
	{
		get
		{
			var summary = "IF (";
			foreach (var aitemCondition in conditions)
			{
				if (aitemCondition.joinType != null && aitemCondition.joinType != string.Empty)
					summary = summary + " " + aitemCondition.joinType + " ";

				summary += aitemCondition.ToString();
			}
			summary += ")";
			return summary;
		}
	}

	/// <summary>
	/// Reads tags until the exit tag: a condition tag reads one condition, and any other tag reads
	/// nothing more.
	/// </summary>
	public ActionIF(BinaryReader br)
	{
		conditions = new List<AItemCondition>();
		var done = false;
		while (!done)
		{
			var tag = br.ReadInt32();
			if (AItemCondition.BIC == tag)
				conditions.Add(new AItemCondition(br));

			else if (BIC_ExitCollection == tag)
				done = true;
		}
		type = br.ReadString();
	}

	/// <summary>
	/// The reader dispatches on AItemCondition.BIC, so each condition's output must begin with that
	/// tag; the exit tag written after them ends the list.
	/// </summary>
	public override void WriteToBinary(BinaryWriter bw)
	{
		bw.Write(BIC);
		foreach (var aitemCondition in conditions)
			aitemCondition.WriteToBinary(bw);

		bw.Write(BIC_ExitCollection);
		if (type == null) type = string.Empty;
		bw.Write(type);
	}
}
