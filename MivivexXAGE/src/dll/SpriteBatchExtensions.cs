using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Mivivex.XAGE.dll
{
    public static class SpriteBatchExtensions
    {
        private static StringBuilder digits = new StringBuilder(16);

        /// <summary>
        /// Draws a number through one reused buffer, so the memory readout it shows does not
        /// itself allocate a string every frame.
        /// </summary>
        public static void DrawInt32(this SpriteBatch spriteBatch, SpriteFont font, int value, Vector2 position, Color color)
        {
            digits.Clear();
            digits.Append(value);
            spriteBatch.DrawString(font, digits, position, color);
        }
    }
}
