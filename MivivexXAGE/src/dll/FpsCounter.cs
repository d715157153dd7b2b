using System;
using Microsoft.Xna.Framework;

namespace Mivivex.XAGE.dll
{
    /// <summary>
    /// Counts drawn frames; Fps holds the count of the last whole second of game time.
    /// </summary>
    public class FpsCounter
    {
        private int frames;
        private TimeSpan elapsed;

        public string Fps { get; set; } = "0";

        public void NextFrame()
        {
            frames++;
        }

        public void Update(GameTime gameTime)
        {
            elapsed += gameTime.ElapsedGameTime;
            if (elapsed < TimeSpan.FromSeconds(1))
                return;

            elapsed -= TimeSpan.FromSeconds(1);
            Fps = frames.ToString();
            frames = 0;
        }
    }
}
