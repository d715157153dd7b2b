using System.IO;

namespace Mivivex.XAGE.Global;

/// <summary>
/// Plays a music track; the defaults are full volume, no pitch or pan change, and looping.
/// </summary>
public class ActionMusicPlay : GAction
{
	public const int BIC = 532;

	public AItemBasicString musicID = null;

	public AItemBasicFloat volume = null;

	public AItemBasicFloat pitch = null;

	public AItemBasicFloat pan = null;

	public AItemBasicBool loop = null;

	public ActionMusicPlay() : base("MUSICPLAY")
	{
		volume = new(1f);
		pitch = new(0f);
		pan = new(0f);
		loop = new(true);
	}

	public override string getID
	{
		get
		{
			var text = "music";
			// An unset musicID shows as the "<music>" placeholder, as an empty one does.
			var text2 = musicID != null ? musicID.str : string.Empty;
			if (text2 == string.Empty)
				text2 = "<" + text + ">";

			var text3 = "Play " + text + " '" + text2 + "'";
			var text4 = volume.fVal.ToString();
			var text5 = pitch.fVal.ToString();
			var text6 = pan.fVal.ToString();
			// Float ToString never returns empty, so the bracket is always added, for example
			// "Play music 'theme' (volume 1, pitch 0, pan 0, looped)".
			if (text4 != string.Empty || text5 != string.Empty || text6 != string.Empty || loop.bVal)
			{
				var text7 = "";
				if (text4 != string.Empty)
					text7 = text7 + "volume " + text4;

				if (text5 != string.Empty)
					text7 = text7 + ", pitch " + text5;

				if (text6 != string.Empty)
					text7 = text7 + ", pan " + text6;

				if (loop.bVal)
					text7 += ", looped";

				// Removes the leading comma left when the volume part is absent.
				text7 = text7.Trim().Trim([',']);
				text3 = text3 + " (" + text7 + ")";
			}
			return text3;
		}
	}

	public ActionMusicPlay(BinaryReader br)
	{
		musicID = (AItemBasicString)AItem.CreateFromBinary(br);
		volume = (AItemBasicFloat)AItem.CreateFromBinary(br);
		pitch = (AItemBasicFloat)AItem.CreateFromBinary(br);
		pan = (AItemBasicFloat)AItem.CreateFromBinary(br);
		loop = (AItemBasicBool)AItem.CreateFromBinary(br);
		type = br.ReadString();
	}

	public override void WriteToBinary(BinaryWriter bw)
	{
		bw.Write(BIC);
		if (musicID == null)
			musicID = new();

		musicID.WriteToBinary(bw);
		if (volume == null)
			volume = new();

		volume.WriteToBinary(bw);
		if (pitch == null)
			pitch = new();

		pitch.WriteToBinary(bw);
		if (pan == null)
			pan = new();

		pan.WriteToBinary(bw);
		if (loop == null)
			loop = new();

		loop.WriteToBinary(bw);
		if (type == null)
			type = string.Empty;

		bw.Write(type);
	}
}
