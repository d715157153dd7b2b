/*
 * Covers text overlays, the font bank, the file wrapper and the content loader. The overlay tests
 * need the running game for its font, so they run inside GameRunner.Play; FontBank and XFile need
 * no game. The loader test runs a load on the game thread, then counts the handles the process
 * still holds on a copied archive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Mivivex.XAGE.dll;
using Mivivex.XAGE.Global;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Text overlays and their wrapping, with the game's own font.
    /// </summary>
    public class OverlayTests
    {
        /// <summary>
        /// Builds a box at y 10 that is 100 tall and returns the top of its first text line.
        /// </summary>
        private static float LineTop(TextAlignment alignment)
        {
            Overlay overlay = new Overlay { X = 5, Y = 10, Height = 100, Alignment = alignment };
            overlay.SetText(200, Game1.VerbFont, Color.White, "Hi");
            return overlay.TextLines[0].Position.Y;
        }

        [Fact]
        public void MiddleAndBottomAlignmentsPlaceShortTextInsideTheBox()
        {
            GameRunner.Play(game =>
            {
                // The expected line height is the measured height less 2; for a measure of 20,
                // MiddleCentre gives 10 + (100 - 18) / 2 = 51 and BottomRight gives 10 + 100 - 18
                // = 92.
                int block = (int)Game1.VerbFont.MeasureString("Hi").Y - 2;
                Assert.Equal(10, LineTop(TextAlignment.TopLeft));
                Assert.Equal(10 + (100 - block) / 2, LineTop(TextAlignment.MiddleCentre));
                Assert.Equal(10 + 100 - block, LineTop(TextAlignment.BottomRight));
            });
        }

        [Fact]
        public void IndentedWrapCutsAWordWiderThanTheLine()
        {
            GameRunner.Play(game =>
            {
                SpriteFont font = Game1.VerbFont;
                // The word is 30 Ws, three times the 10-W line width, so it cannot fit on one
                // line.
                string word = new string('W', 30);
                int width = (int)font.MeasureString(new string('W', 10)).X;
                // Runs on a task with a five-second limit, so a wrap that never ends fails the
                // test instead of hanging it.
                Task<List<string>> split = Task.Run(() => Overlay.SplitUpLines("Hi " + word, width, font, true));
                Assert.True(split.Wait(5000), "the wrap did not end");
                Assert.Equal("Hi", split.Result[0]);
                // Trimming spaces and trailing hyphens from the later lines and joining them gives
                // back the whole word, so cutting only adds hyphens.
                Assert.Equal(word, string.Concat(split.Result.Skip(1).Select(line => line.Trim().TrimEnd('-'))));
            });
        }
    }

    public class FontBankTests
    {
        [Fact]
        public void FewerFontsDropTheTagsThatLostTheirFont()
        {
            FontBank bank = new FontBank();
            // Two tags, each with a null font.
            bank.AddFont("speech", null);
            bank.AddFont("label", null);
            // Cutting Fonts to one slot leaves "label", the second tag, without a font, so GetFont
            // returns null.
            bank.Fonts = new SpriteFont[1];
            Assert.Null(bank.GetFont("label"));
        }
    }

    public class XFileTests
    {
        [Fact]
        public void WrittenStringsReadBackLineByLine()
        {
            // An absolute name replaces the data folder.
            string name = Path.GetTempFileName();
            try
            {
                XFile file = XFile.Open(name, Mivivex.XAGE.Global.FileMode.eFileWrite);
                file.WriteString("first");
                file.WriteString("second");
                file.Close();

                file = XFile.Open(name, Mivivex.XAGE.Global.FileMode.eFileRead);
                // Strings come back in the order written, and EOF is set after the last one.
                Assert.Equal("first", file.ReadStringBack());
                Assert.Equal("second", file.ReadStringBack());
                Assert.True(file.EOF);
                file.Close();
            }
            finally
            {
                File.Delete(name);
            }
        }
    }

    public class LoaderTests
    {
        /// <summary>
        /// Linux only: lists the process's open file descriptors and counts those whose link points
        /// at path.
        /// </summary>
        private static int OpenHandles(string path) => Directory.GetFiles("/proc/self/fd").Count(fd => new FileInfo(fd).LinkTarget == path);

        [Fact]
        public void LoadingFromAnArchiveThatWasNotPreloadedLeavesItClosed()
        {
            // A unique name, so no handle left from an earlier load can match.
            string zipName = "unloaded-" + Guid.NewGuid() + ".zip";
            string path = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "Content", zipName));
            File.Copy(Path.Combine(AppContext.BaseDirectory, "Content", Loader.zipGameContentFilename), path);
            try
            {
                GameRunner.OnGameThread(() =>
                {
                    // The using block disposes the stream, so any handle still open afterwards
                    // belongs to the archive itself.
                    using (Stream settings = Loader.LoadStream(Loader.filenameGS, zipName))
                    {
                        Assert.True(settings.Length > 0);
                    }
                });
                // Zero handles means the archive, not having been preloaded, was closed after the
                // load.
                Assert.Equal(0, OpenHandles(path));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
