/*
 * Holds a custom animation performed by one character, with a frame delay and loop and skip flags.
 * It builds a readable line and a binary form of tag, performer, animation id, delay, loop, skip
 * and type string.
 */
using System.IO;

namespace Mivivex.XAGE.Global;

public class ActionRunCustomAnimation : GAction
{
	public const int BIC = 539;

	public AItemObject performer = null;

	public AItemBasicString customAnimID = null;

	public AItem delay = null;

	public AItemBasicBool loop = null;

	public AItemBasicBool skip = null;

	public ActionRunCustomAnimation() : base("RUNCUSTOMANIMATION") { }

	public override string getID
	{
		get
		{
			var result = "<character>";
			if (performer != null)
				result = performer.objectID;

			// AItemBasicString.GetValue reads the id; an empty result shows "<custom anim>".
			var animID = AItemBasicString.GetValue(customAnimID);
			if (animID == string.Empty)
				animID = "<custom anim>";

			result = result + " performs " + animID;
			// Any non-null delay is appended, e.g. "hero performs wave with a frame delay of 5,
			// indefinately (skip)" when both flags are set.
			if (delay != null)
				result = result + " with a frame delay of " + delay;

			if (loop != null && loop.bVal)
				result += ", indefinately";

			if (skip != null && skip.bVal)
				result += " (skip)";

			return result;
		}
	}

	public ActionRunCustomAnimation(BinaryReader br)
	{
		performer = (AItemObject)AItem.CreateFromBinary(br);
		customAnimID = (AItemBasicString)AItem.CreateFromBinary(br);
		// delay is kept as any AItem without a cast, while the other four items are cast to their
		// kinds.
		delay = AItem.CreateFromBinary(br);
		loop = (AItemBasicBool)AItem.CreateFromBinary(br);
		skip = (AItemBasicBool)AItem.CreateFromBinary(br);
		type = br.ReadString();
	}

	/// <summary>
	/// Nulls are replaced by default items before writing; delay's default is a plain AItem.
	/// </summary>
	public override void WriteToBinary(BinaryWriter bw)
	{
		bw.Write(BIC);
		if (performer == null)
			performer = new AItemObject();

		performer.WriteToBinary(bw);
		if (customAnimID == null)
			customAnimID = new AItemBasicString();

		customAnimID.WriteToBinary(bw);
		if (delay == null)
			delay = new AItem();

		delay.WriteToBinary(bw);
		if (loop == null)
			loop = new AItemBasicBool();

		loop.WriteToBinary(bw);
		if (skip == null)
			skip = new AItemBasicBool();

		skip.WriteToBinary(bw);
		if (type == null)
			type = string.Empty;

		bw.Write(type);
	}
}
