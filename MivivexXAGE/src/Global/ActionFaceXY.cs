/*
 * Holds an action that turns a character toward an x,y point. It builds a readable summary and
 * moves the action to and from a binary stream in a fixed order: tag, facer, x, y, then the type
 * string.
 */
using System.IO;
using Microsoft.Xna.Framework;

namespace Mivivex.XAGE.Global;

public class ActionFaceXY : GAction
{
	public const int BIC = 523;

	public AItemObject facer = null;

	public AItem x = null;

	public AItem y = null;

	public ActionFaceXY() : base("FACEXY") { }

	/// <summary>
	/// Each unset part shows its own placeholder, e.g. facer "hero" with no x or y gives "hero
	/// faces &lt;value&gt;,&lt;value&gt;".
	/// </summary>
	public override string getID
	{
		get
		{
			var facerID = "<character>";
			if (facer != null)
				facerID = facer.objectID;

			var xText = "<value>";
			if (x != null)
				xText = x.ToString();

			var yText = "<value>";
			if (y != null)
				yText = y.ToString();

			return facerID + " faces " + xText + "," + yText;
		}
	}

	/// <summary>
	/// Expects the stream just past the tag: WriteToBinary writes BIC, but this constructor never
	/// reads it.
	/// </summary>
	public ActionFaceXY(BinaryReader br)
	{
		facer = (AItemObject)AItem.CreateFromBinary(br);
		x = AItem.CreateFromBinary(br);
		y = AItem.CreateFromBinary(br);
		type = br.ReadString();
	}

	/// <summary>
	/// Each null field is replaced by a default item before it is written, so the stream always
	/// holds all three items and no field is null afterwards.
	/// </summary>
	public override void WriteToBinary(BinaryWriter bw)
	{
		bw.Write(BIC);
		if (facer == null)
			facer = new();

		facer.WriteToBinary(bw);
		if (x == null)
			x = new();

		x.WriteToBinary(bw);
		if (y == null)
			y = new();

		y.WriteToBinary(bw);
		if (type == null)
			type = string.Empty;

		bw.Write(type);
	}
}
