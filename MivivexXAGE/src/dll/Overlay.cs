using System;
using System.Collections.Generic;
using ProtoBuf;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Mivivex.XAGE.Global;

namespace Mivivex.XAGE.dll
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class Overlay : IOverlay
    {
        private List<TextLine> textLines;
        private SpriteFont font, borderFont;
        public TextAlignment Alignment = TextAlignment.TopLeft; // Default alignment
        public Color FontColour;
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool Valid { get; set; }
        public string ID { get; set; }
        public List<TextLine> TextLines { get { return textLines; } }

        /// <summary>
        /// Parameterless constructor for deserialization.
        /// </summary>
        public Overlay() { }

        /// <summary>
        /// Initialises an overlay at X, Y coordinates; as wide as width, with the specified text.
        /// </summary>
        /// <remarks>
        /// Note that the vertical placement of this overlay may not start exactly at the specified
        /// Y coordinate due to XAGE's vertical centring of single-line text elements.
        /// </remarks>        
        public Overlay(int x, int y, int width, string fontType, int color, string text, string ID)
        {
            this.ID = ID;
            X = x;
            Y = y;
            Width = width;
            SetText(width, fontType, color, text);
        }

        public void SetText(int width, string fontType, int color, string text)
        {
            Color colour = Game1.GetColourFromInt(color);
            SpriteFont spriteFont = Game1.VerbFont;
            SetText(width, spriteFont, colour, text);
        }

        public void SetText(int width, SpriteFont font, Color color, string text)
        {
            this.font = font;
            this.FontColour = color;
            textLines = new List<TextLine>();
            List<string> lines = SplitUpLines(text, width, font);
            int yMod = 0;
            Vector2 pos, measure;
            int modX, center, rightPosX;
            int actualWidth; // Of line drawn, not max column width

            TextLine line;

            foreach (string lineText in lines)
            {
                pos = new Vector2();
                measure = font.MeasureString(lineText);
                // Horizontal position uses the Alignment value set before this call; changing
                // Alignment later does not move existing lines.
                switch (Alignment)
                {
                    case TextAlignment.TopLeft:
                    case TextAlignment.MiddleLeft:
                    case TextAlignment.BottomLeft:
                        pos.X = X;
                        break;
                    case TextAlignment.TopCentre:
                    case TextAlignment.MiddleCentre:
                    case TextAlignment.BottomCentre:
                        modX = (int)(measure.X / 2);
                        // Centres each line within the given width: width 200 and a line 80 wide
                        // give X + 100 - 40 = X + 60.
                        center = width / 2;
                        rightPosX = center - modX;
                        pos.X = X + rightPosX;
                        break;
                    case TextAlignment.TopRight:
                    case TextAlignment.MiddleRight:
                    case TextAlignment.BottomRight:
                        actualWidth = (int)measure.X;
                        modX = actualWidth;
                        // Right-aligns the measured line against the given width; a line wider
                        // than width gets a negative offset.
                        rightPosX = width - modX;
                        pos.X = X + rightPosX;
                        break;
                }
                pos.Y = yMod;
                // Each line advances the running offset by its measured height less two pixels, so
                // 3 lines of height 20 give yMod = 54. This sum is the block height used by the
                // vertical alignment below.
                yMod += (int)measure.Y - 2; // measure.Y returns total height of text when it, in the case of multi-line overlays, only means the height of one line so...

                line = new TextLine(lineText, pos, measure);
                textLines.Add(line);
            }

            int yChange = 0;
            switch (Alignment)
            {
                case TextAlignment.TopLeft:
                case TextAlignment.TopCentre:
                case TextAlignment.TopRight:
                    yChange = Y;
                    break;
                case TextAlignment.MiddleLeft:
                case TextAlignment.MiddleCentre:
                case TextAlignment.MiddleRight:
                    // Middle places the block at Y plus half of (Height minus block height); with
                    // yMod 54 and Height 100 that is Y + 23.
                    yChange = Y + ((Height - yMod) / 2); // centers the text in the space given by height var
                    break;
                case TextAlignment.BottomLeft:
                case TextAlignment.BottomCentre:
                case TextAlignment.BottomRight:
                    // Bottom places the block at Y plus (Height minus block height); with yMod 54
                    // and Height 100 that is Y + 46.
                    yChange = Y + (Height - yMod);
                    break;
            }
            // Lines were laid out from 0, so this single shift moves the whole block to its
            // vertical place.
            foreach (TextLine textLine in textLines)
            {
                textLine.Position.Y += yChange;
            }

            NotImplemented.ReturnVoid("SetText(fontType)", true);
        }

        public void Remove()
        {
            Game1.GR.Overlays.Remove(this);
        }

        public static List<string> SplitUpLines(string text, int maxWidth, SpriteFont font, bool indent = false)
        {
            List<string> lines = new List<string>();
            if (string.IsNullOrEmpty(text)) return lines;
            // Empty or null text gives an empty list, but a null font gives null.
            if (font == null) return null;
            int width = (int)font.MeasureString(text).X;
            string remaining = text;
            int last = 0;

            // A width of 0 or 1 falls back to the screen width, so the wrap loop always has a
            // usable limit.
            if (maxWidth <= 1) maxWidth = Game1.GR.localScreenWidth;

            while (width > maxWidth)
            {
                // Drops trailing characters one at a time until the text fits, then breaks at the
                // last space in what is left.
                while (width > maxWidth)
                {
                    remaining = remaining.Substring(0, remaining.Length - 1);
                    width = (int)font.MeasureString(remaining).X;
                }

                int index = remaining.LastIndexOf(" ");
                last = index;

                // With no space to break at past the leading indent, the word is cut where it
                // fits and a hyphen is appended to this line.
                if (index == -1 || string.IsNullOrWhiteSpace(remaining.Substring(0, index)))
                {
                    index = remaining.Length;
                    remaining += "-";
                    last = index + 1;
                }

                // The next line starts from the break point in the unwrapped text, with
                // surrounding spaces trimmed.
                text = text.Substring(index);
                text = text.Trim();
                remaining = remaining.Substring(0, last);
                lines.Add(remaining);

                remaining = text;

                // Indenting prefixes three spaces to each following line, and these count toward
                // its measured width.
                if (indent)
                {
                    // Chars used for indenting text
                    remaining = "   " + remaining;
                    text = "   " + text;
                }

                width = (int)font.MeasureString(remaining).X;
            }

            // Add final line
            lines.Add(remaining);
            return lines;
        }

        public void Draw(SpriteBatch sb)
        {
            // Lines are drawn at the absolute positions worked out in SetText.
            foreach (TextLine textLine in textLines)
            {
                Game1.DrawText(sb, textLine.Text, textLine.Position, Vector2.Zero, FontColour, font, borderFont);
            }
        }
    }
}
