using System.IO;

namespace Mivivex.XAGE.Global;

/// <summary>
/// Runs one option of a conversation for a character.
/// </summary>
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
			var str = "<character>";
			if (character != null)
			{
				var roomID = character.roomID;
				str = character.objectID;
			}
			var str2 = "<conversation>";
			var str3 = "<option>";
			if (option != null)
			{
				// A null or empty conversation or option ID keeps the placeholder text.
				if (!string.IsNullOrEmpty(option.conversationID))
					str2 = option.conversationID;

				if (!string.IsNullOrEmpty(option.optionID))
					str3 = option.optionID;
			}

			return "Run " + str + "'s conversation " + str2 + " option " + str3;
		}
	}

	public ActionRunOption(BinaryReader br)
	{
		character = (AItemObject)AItem.CreateFromBinary(br);
		// The stream must hold a conversation option item here or the cast throws.
		option = (AItemConversationOption)AItem.CreateFromBinary(br);
		type = br.ReadString();
	}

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
