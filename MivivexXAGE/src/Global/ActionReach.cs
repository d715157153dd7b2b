/*
 * Script step that makes a character reach at a named height for a time. It builds an editor
 * summary and saves and loads its three items plus a type string in one fixed order.
 */
using System.IO;

namespace Mivivex.XAGE.Global;

/// <summary>
/// Plays a reach at a named height for a given time.
/// </summary>
public class ActionReach : GAction
{
	public const int BIC = 536;

	public AItemObject reacher = null;

	public AItemBasicString height = null;

	public AItemBasicFloat pause = null;

	public ActionReach() : base("REACH") { }

	public override string getID
	{
		get
		{
			var characterID = "<character>";
			if (reacher != null)
				characterID = reacher.objectID;

			// The default constructor leaves height and pause null; unset, they show as "?".
			var heightText = height != null ? height.str : string.Empty;
			if (heightText == string.Empty)
				heightText = "?";

			var seconds = pause != null ? pause.fVal.ToString() : "?";
			// Height is lowercased, so "Top" with pause 2 reads "hero reaches top for " plus the
			// helper's seconds text.
			return characterID + " reaches " + heightText.ToLower() + " for " + GlobalStringHelper.GetSecondsString(seconds);
		}
	}

	/// <summary>
	/// Same order as WriteToBinary; a different item kind at any position makes the cast throw.
	/// </summary>
	public ActionReach(BinaryReader br)
	{
		reacher = (AItemObject)AItem.CreateFromBinary(br);
		height = (AItemBasicString)AItem.CreateFromBinary(br);
		pause = (AItemBasicFloat)AItem.CreateFromBinary(br);
		type = br.ReadString();
	}

	/// <summary>
	/// Null fields are swapped for new defaults and kept, so the stream always holds every field.
	/// </summary>
	public override void WriteToBinary(BinaryWriter bw)
	{
		bw.Write(BIC);
		if (reacher == null)
			reacher = new();

		reacher.WriteToBinary(bw);
		if (height == null)
			height = new();

		height.WriteToBinary(bw);
		if (pause == null)
			pause = new();

		pause.WriteToBinary(bw);
		if (type == null)
			type = string.Empty;

		bw.Write(type);
	}
}
