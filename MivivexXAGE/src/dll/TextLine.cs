using Microsoft.Xna.Framework;

namespace Mivivex.XAGE.dll
{
    /// <summary>
    /// One line of an overlay. Position is a field so callers can move it in place.
    /// </summary>
    public class TextLine
    {
        public string Text { get; set; }
        public Vector2 Position;
        public Vector2 Size;

        public TextLine(string text, Vector2 pos, Vector2 measure)
        {
            Text = text;
            Position = pos;
            Size = measure;
        }
    }
}
