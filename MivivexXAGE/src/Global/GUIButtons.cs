/*
 * Holds the shared default sizes for the arrow, verb and inventory buttons, and a base arrow
 * button whose click only sets a flag and whose drawing does nothing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// An arrow button at (x, y) of defaultSize; subclasses draw it and act on clicks.
    /// </summary>
    public class GUIButtonArrow
    {
        public static Vector2 defaultSize;

        public string name;
        public bool click;
        public int gx1;
        public int gy1;
        public int gx2;
        public int gy2;

        public GUIButtonArrow(string name, int x, int y)
        {
            this.name = name;
            gx1 = x;
            gy1 = y;
            // The far corner uses defaultSize as it is when the button is built, so changing
            // defaultSize later leaves existing buttons unchanged, and the int cast drops
            // fractions.
            gx2 = x + (int)defaultSize.X;
            gy2 = y + (int)defaultSize.Y;
        }

        public virtual void DoClick(ref GameContent GC, ref GObject PLAYER)
        {
            // The flag stays set after a click; GC and PLAYER go unused here.
            click = true;
        }

        public virtual void Draw(ref GameContent GC, ref GObject PLAYER, GraphicsDevice graphics, SpriteBatch spriteBatch, Vector2 buttonPos, SpriteFont VerbFont, Color buttonColour)
        {
        }
    }

    public class GUIButtonVerb
    {
        public static Vector2 defaultSize;
    }

    public class GUIButtonInventory
    {
        public static Vector2 defaultSize;
    }
}
