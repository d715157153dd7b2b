/*
 * Draws a polyline by stretching one white pixel: each consecutive pair of points becomes a
 * rotated, scaled sprite tinted with Colour. Points stay across Render calls until ClearVectors.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Mivivex.XAGE.dll
{
    /// <summary>
    /// A one-pixel brush: Render draws a line through the added points in order, inside a batch
    /// that has already begun.
    /// </summary>
    public class PrimitiveLine
    {
        private Texture2D pixel;
        private List<Vector2> vectors = new List<Vector2>();

        public Color Colour { get; set; } = Color.White;

        public PrimitiveLine(GraphicsDevice graphicsDevice)
        {
            pixel = new Texture2D(graphicsDevice, 1, 1);
            // A white texel lets the draw tint give the line exactly its colour.
            pixel.SetData(new[] { Color.White });
        }

        public void AddVector(Vector2 vector2)
        {
            vectors.Add(vector2);
        }

        public void ClearVectors()
        {
            vectors.Clear();
        }

        public void Render(SpriteBatch spriteBatch)
        {
            // Starting at 1 pairs each point with the one before it; with fewer than two points
            // nothing is drawn.
            for (int i = 1; i < vectors.Count; i++)
            {
                Vector2 segment = vectors[i] - vectors[i - 1];
                float angle = (float)Math.Atan2(segment.Y, segment.X);
                // A zero origin rotates about the start point, and the X scale stretches the pixel
                // to the segment length while Y keeps it one pixel thick; (0,0) to (3,4) gives
                // length 5 at about 0.93 radians.
                spriteBatch.Draw(pixel, vectors[i - 1], null, Colour, angle, Vector2.Zero, new Vector2(segment.Length(), 1), SpriteEffects.None, 0);
            }
        }
    }
}
