/*
 * Holds an action that runs one conversation option for a character. It is summarized from the
 * character's objectID and the option's conversation and option ids, and stored as tag, character,
 * option and type string.
 */
using System.IO;

namespace Mivivex.XAGE.Global;

public class ActionRunOption : GAction
{
	public const int BIC = 540;

	public AItemObject character = null;

	public AItemConversationOption option = null;

	public ActionRunOption() : base("RUNOPTION") { }

	public override string getID
	{
		get
		{
			var characterID = "<character>";
			if (character != null)
			{
				characterID = character.objectID;
			}
			var conversationID = "<conversation>";
			var optionID = "<option>";
			// Each id falls back on its own when null or empty, e.g. character "hero" and option
			// with conversation "c1" and no option id give "Run hero's conversation c1 option
			// <option>".
			if (option != null)
			{
				if (!string.IsNullOrEmpty(option.conversationID))
					conversationID = option.conversationID;

				if (!string.IsNullOrEmpty(option.optionID))
					optionID = option.optionID;
			}

			return "Run " + characterID + "'s conversation " + conversationID + " option " + optionID;
		}
	}

	public ActionRunOption(BinaryReader br)
	{
		character = (AItemObject)AItem.CreateFromBinary(br);
		option = (AItemConversationOption)AItem.CreateFromBinary(br);
		type = br.ReadString();
	}

	/// <summary>
	/// Null items become default items before writing, so the reader always finds both.
	/// </summary>
	public override void WriteToBinary(BinaryWriter bw)
	{
		bw.Write(BIC);
		if (character == null)
			character = new();

		character.WriteToBinary(bw);
		if (option == null)
			option = new();

		option.WriteToBinary(bw);
		if (type == null)
			type = string.Empty;

		bw.Write(type);
	}
}
