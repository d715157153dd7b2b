using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Mivivex.XAGE.dll
{
    /// <summary>
    /// Base of the engine's own menus: a title over a column of entries, drawn with the screen
    /// manager's font at the largest whole scale of the game height at which every line fits. Up
    /// and Down (keys or pad) or the mouse pointer select an entry; Enter, Space, pad A or a tap (a
    /// mouse click on the desktop) chooses it; Escape, pad B or Back cancels.
    /// </summary>
    public abstract class MenuScreen : GameScreen
    {
        private string title;
        private List<string> entries = new List<string>();
        private int selectedEntry;

        protected MenuScreen(string title, params string[] entries)
        {
            this.title = title;
            this.entries.AddRange(entries);
        }

        protected abstract void OnSelectEntry(int entryIndex, PlayerIndex playerIndex);

        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            if (input.IsNewKeyPress(Keys.Up, ControllingPlayer, out playerIndex) || input.IsNewButtonPress(Buttons.DPadUp, ControllingPlayer, out playerIndex))
                selectedEntry = (selectedEntry + entries.Count - 1) % entries.Count;

            if (input.IsNewKeyPress(Keys.Down, ControllingPlayer, out playerIndex) || input.IsNewButtonPress(Buttons.DPadDown, ControllingPlayer, out playerIndex))
                selectedEntry = (selectedEntry + 1) % entries.Count;

            // The mouse selects by moving over an entry; its click arrives as a Tap gesture.
            MouseState mouse = input.CurrentMouseStates[0];
            if (mouse.Position != input.LastMouseStates[0].Position && EntryAt(mouse.Position.ToVector2()) >= 0)
                selectedEntry = EntryAt(mouse.Position.ToVector2());

            // Every gesture is read here, so none is left for the screen below.
            int chosen = -1;
            while (TouchPanel.IsGestureAvailable)
            {
                GestureSample gesture = TouchPanel.ReadGesture();
                if (gesture.GestureType == GestureType.Tap && EntryAt(gesture.Position) >= 0)
                    chosen = EntryAt(gesture.Position);
            }

            // When no key is pressed, playerIndex is the controlling player (or One).
            if (input.IsNewKeyPress(Keys.Enter, ControllingPlayer, out playerIndex) ||
                input.IsNewKeyPress(Keys.Space, ControllingPlayer, out playerIndex) ||
                input.IsNewButtonPress(Buttons.A, ControllingPlayer, out playerIndex))
                chosen = selectedEntry;

            if (chosen >= 0)
                OnSelectEntry(chosen, playerIndex);
            else if (input.IsNewKeyPress(Keys.Escape, ControllingPlayer, out playerIndex) ||
                     input.IsNewButtonPress(Buttons.B, ControllingPlayer, out playerIndex) ||
                     input.IsNewButtonPress(Buttons.Back, ControllingPlayer, out playerIndex))
                OnCancel(playerIndex);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            XNAGame.SpriteBatchBegin(spriteBatch);

            // A popup darkens the screen it sits on.
            if (IsPopup)
                ScreenManager.FadeBackBufferToBlackWithSB(spriteBatch, 160);

            if (font != null)
            {
                float scale = Scale;
                Vector2 titleSize = font.MeasureString(title) * scale;
                DrawCentred(spriteBatch, font, title, EntryTop(0) - RowHeight - titleSize.Y, Color.White);

                for (int i = 0; i < entries.Count; i++)
                    DrawCentred(spriteBatch, font, entries[i], EntryTop(i), i == selectedEntry ? Color.Yellow : Color.White);
            }

            spriteBatch.End();
        }

        private void DrawCentred(SpriteBatch spriteBatch, SpriteFont font, string text, float y, Color colour)
        {
            float scale = Scale;
            float x = (ScreenManager.GraphicsDevice.Viewport.Width - font.MeasureString(text).X * scale) / 2;
            spriteBatch.DrawString(font, text, new Vector2((int)x, (int)y), colour, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
        }

        /// <summary>
        /// The largest whole scale of the game height at which the widest line, title or entry,
        /// still fits the width; never below 1.
        /// </summary>
        private float Scale
        {
            get
            {
                int scale = Math.Max(1, ScreenManager.GraphicsDevice.Viewport.Height / XNAGame.GS.gameScreenHeight);
                float widest = 0;
                if (ScreenManager.Font != null)
                    foreach (string line in entries.Append(title))
                        widest = Math.Max(widest, ScreenManager.Font.MeasureString(line).X);
                while (scale > 1 && widest * scale > ScreenManager.GraphicsDevice.Viewport.Width)
                    scale--;
                return scale;
            }
        }

        private float RowHeight
        {
            get { return ((ScreenManager.Font != null ? ScreenManager.Font.LineSpacing : 12) + 4) * Scale; }
        }

        private float EntryTop(int entryIndex)
        {
            return ScreenManager.GraphicsDevice.Viewport.Height / 2 + entryIndex * RowHeight;
        }

        /// <summary>
        /// Entries are full-width rows; returns -1 outside them.
        /// </summary>
        private int EntryAt(Vector2 position)
        {
            for (int i = 0; i < entries.Count; i++)
                if (position.Y >= EntryTop(i) && position.Y < EntryTop(i) + RowHeight)
                    return i;
            return -1;
        }
    }
}
