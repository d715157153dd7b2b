using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Mivivex.XAGE.dll;
using Mivivex.XAGE.Pathfinding.Math;

namespace Mivivex.XAGE.Pathfinding.Graphics
{
    /// <summary>
    /// Draws walk polygons over the room for debugging.
    /// </summary>
    public class DrawContext
    {
        private readonly SpriteBatch spriteBatch;

        public DrawContext(SpriteBatch spriteBatch)
        {
            this.spriteBatch = spriteBatch;
        }

        /// <summary>
        /// Every outline, holes included, as closed room lines; thickness repeats each line one
        /// pixel further down and right.
        /// </summary>
        public void DrawPolygon(Polygon poly, Color color, int thickness)
        {
            foreach (Vertices outline in poly.Polygons)
            {
                for (int v = 0; v < outline.Vectors.Count; v++)
                {
                    Vector2 from = outline.Vectors[v];
                    Vector2 to = outline.Vectors[(v + 1) % outline.Vectors.Count];
                    for (int t = 0; t < thickness; t++)
                        Game1.DrawRoomLine(spriteBatch, from + new Vector2(t, t), to + new Vector2(t, t), color);
                }
            }
        }
    }
}
