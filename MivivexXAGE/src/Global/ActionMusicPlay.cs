/*
 * Holds a play-music action with a music id and volume, pitch, pan and loop settings, and turns
 * them into a readable line. It stores them as tag, the five items and the type string. The
 * parameterless constructor starts at volume 1, pitch 0, pan 0 with looping on, while the reading
 * constructor takes all five from the stream.
 */
using System.IO;

namespace Mivivex.XAGE.Global;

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
			var kind = "music";
			// An unset musicID shows as the "<music>" placeholder, as an empty one does.
			var musicName = musicID != null ? musicID.str : string.Empty;
			if (musicName == string.Empty)
				musicName = "<" + kind + ">";

			var summary = "Play " + kind + " '" + musicName + "'";
			// A float's text is never empty, so the bracketed details always appear, e.g. the
			// parameterless defaults give "Play music '<music>' (volume 1, pitch 0, pan 0,
			// looped)".
			var volumeText = volume.fVal.ToString();
			var pitchText = pitch.fVal.ToString();
			var panText = pan.fVal.ToString();
			if (volumeText != string.Empty || pitchText != string.Empty || panText != string.Empty || loop.bVal)
			{
				var details = "";
				if (volumeText != string.Empty)
					details = details + "volume " + volumeText;

				if (pitchText != string.Empty)
					details = details + ", pitch " + pitchText;

				if (panText != string.Empty)
					details = details + ", pan " + panText;

				if (loop.bVal)
					details += ", looped";

				// Strips outer spaces and commas, so a leading ", " left by an absent first part
				// is removed.
				details = details.Trim().Trim([',']);
				summary = summary + " (" + details + ")";
			}
			return summary;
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

	/// <summary>
	/// Nulls become default items before writing; for volume that default comes from new(), not the
	/// 1f the parameterless constructor sets.
	/// </summary>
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
