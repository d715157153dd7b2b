/*
 * Label control that draws its Text, after GObject.ParseVariables substitution, inside its
 * rectangle relative to the parent GUI. It uses the default GUI font and the parent's colourAll
 * colour.
 */
using ProtoBuf;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Mivivex.XAGE.dll;

namespace Mivivex.XAGE.Global {
    [ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllPublic)]
    public class GUIControlLabel : GUIControl, ILabel {
		public int Font {
			get { return NotImplemented.ReturnInt("Font"); }
			set { NotImplemented.ReturnInt("Font"); }
		}
		public int TextColor {
			get { return NotImplemented.ReturnInt("TextColor");	}
			set { NotImplemented.ReturnVoid("TextColor"); }
		}

        /// <summary>
        /// Nothing is drawn when the raw or parsed text is empty, or when the parent colour's alpha
        /// is 0.
        /// </summary>
        public void Draw(SpriteBatch sb, GUI parentGUI) {
            Color drawingColour = parentGUI.colourAll;
            if (this.Text != null && this.Text != string.Empty) {
                string displayText = GObject.ParseVariables(this.Text);
                if (!string.IsNullOrEmpty(displayText) && drawingColour.A > 0) {
                    Rectangle drawRect = GetRectangle(parentGUI);
                    Game1.GR.DrawTextInBox(sb, displayText, Game1.DefaultGuiFont, drawingColour, drawRect);
                }
            }
        }

    } //==============================================

}
