/*
 * Scrolls the conversation list: clicking moves the shared Game1.conversationPosition by one and
 * reinitialises the conversation display, and drawing renders a two-line chevron, black when no
 * further scroll is possible that way. Any name other than "UP" acts as down.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Mivivex.XAGE.dll;
using ProtoBuf;

namespace Mivivex.XAGE.Global
{
	[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
	class GUIButtonArrowConversation : GUIButtonArrow
	{
		// On click event
		public override void DoClick(ref  GameContent GC, ref GObject PLAYER)
		{
			click = true;
			int pos = Game1.conversationPosition;
			if (name == "UP") {
				// Conversation up
				pos--;
				if (pos < 0) pos = 0;
			} else {
				// Conversation down
				pos++;
				// Stops the visible window passing the end: with 3 shown and 5 total, position 2
				// would become 3, and 3+3>5 sets it back to 2.
				if (pos + Game1.conversationNumberShown > Game1.conversationTotal) pos--;
			}

			// Clicks at either limit leave the position unchanged and skip the setup call.
			if (pos != Game1.conversationPosition) {
				// position changed
				Game1.conversationPosition = pos;
				Game1.GR.InitSetupConversation(pos);
			}
		}

		// Draw the button
		public override void Draw(ref GameContent GC, ref GObject PLAYER, GraphicsDevice graphics, SpriteBatch spriteBatch, Vector2 buttonPos, SpriteFont VerbFont, Color buttonColour)
		{
			// Apply global background offset
			gx1-=GC.backgroundOffsetX;
			// The offset is removed only for drawing and added back below, so the stored bounds
			// stay unchanged.
			gx2-=GC.backgroundOffsetX;
			// Bounding box
			if (name == "UP") {
				// Up
				if (Game1.conversationPosition<=0) buttonColour = Color.Black;
				Game1.DrawRoomLine(spriteBatch, new Vector2(gx1+2, gy2-2), new Vector2(gx1-1+defaultSize.X/2f, gy1+2), buttonColour);
				Game1.DrawRoomLine(spriteBatch, new Vector2(gx1+1+defaultSize.X/2f, gy1+2), new Vector2(gx2-2, gy2-2), buttonColour);
			} else {
				// Down
				if (Game1.conversationPosition+Game1.conversationNumberShown>=Game1.conversationTotal) buttonColour = Color.Black;
				Game1.DrawRoomLine(spriteBatch, new Vector2(gx1+3, gy1+2), new Vector2(gx1+1+defaultSize.X/2f, gy2-2), buttonColour);
				Game1.DrawRoomLine(spriteBatch, new Vector2(gx1+1+defaultSize.X/2f, gy2-2), new Vector2(gx2-2, gy1+2), buttonColour);
			}

			// Revert to normal offset
			gx1+=GC.backgroundOffsetX;
			gx2+=GC.backgroundOffsetX;
		}

		public GUIButtonArrowConversation(string Name, int X, int Y) : base(Name, X, Y) {}
	}
}
