using System;
using Microsoft.Xna.Framework;

namespace Mivivex.XAGE.dll
{
    public enum ScreenState
    {
        TransitionOn,
        Active,
        TransitionOff,
        Hidden
    }

    /// <summary>
    /// One layer of the ScreenManager's stack. A screen transitions on when added and off when it
    /// exits or is covered; it is removed once its off transition ends.
    /// </summary>
    public abstract class GameScreen
    {
        private bool otherScreenHasFocus;
        private float transitionPosition = 1;

        public ScreenManager ScreenManager { get; internal set; }
        public PlayerIndex? ControllingPlayer { get; internal set; }
        /// <summary>
        /// A popup does not cover the screens below it, so they stay visible.
        /// </summary>
        public bool IsPopup { get; protected set; }
        public bool IsExiting { get; internal set; }
        public ScreenState ScreenState { get; private set; } = ScreenState.TransitionOn;
        public TimeSpan TransitionOnTime { get; protected set; } = TimeSpan.Zero;
        public TimeSpan TransitionOffTime { get; protected set; } = TimeSpan.Zero;

        /// <summary>
        /// Active while transitioning on or on, and while no screen above has the input.
        /// </summary>
        public bool IsActive
        {
            get { return !otherScreenHasFocus && (ScreenState == ScreenState.TransitionOn || ScreenState == ScreenState.Active); }
        }

        /// <summary>
        /// A game-wide fade driven by Game1: 0 is clear, 1 is fully covered by its fade colour,
        /// and Direction -1 clears it, +1 covers. All start at zero, so nothing fades until set.
        /// </summary>
        public TimeSpan FadeGameTransitionTime { get; set; }
        public int FadeGameTransitionDirection { get; set; }
        public float FadeGameTransitionPosition;
        public byte FadeGameTransitionAlpha
        {
            get { return (byte)(255 - FadeGameTransitionPosition * 255); }
        }

        public void FadeGameUpdateTransition(GameTime gameTime, TimeSpan time, int direction)
        {
            UpdateTransition(ref FadeGameTransitionPosition, gameTime, time, direction);
        }

        public void SetDefaultControllingPlayerIfNull()
        {
            if (ControllingPlayer == null)
                ControllingPlayer = PlayerIndex.One;
        }

        public virtual void LoadContent() { }

        public virtual void UnloadContent() { }

        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            this.otherScreenHasFocus = otherScreenHasFocus;

            if (IsExiting)
            {
                ScreenState = ScreenState.TransitionOff;
                if (!UpdateTransition(ref transitionPosition, gameTime, TransitionOffTime, 1))
                    ScreenManager.RemoveScreen(this);
            }
            else if (coveredByOtherScreen)
            {
                ScreenState = UpdateTransition(ref transitionPosition, gameTime, TransitionOffTime, 1) ? ScreenState.TransitionOff : ScreenState.Hidden;
            }
            else
            {
                ScreenState = UpdateTransition(ref transitionPosition, gameTime, TransitionOnTime, -1) ? ScreenState.TransitionOn : ScreenState.Active;
            }
        }

        /// <summary>
        /// Moves position towards 0 (direction -1) or 1 (+1) by the share of time that has passed.
        /// Returns false once the end is reached.
        /// </summary>
        private static bool UpdateTransition(ref float position, GameTime gameTime, TimeSpan time, int direction)
        {
            float delta;
            if (time == TimeSpan.Zero)
                delta = 1;
            else
                delta = (float)(gameTime.ElapsedGameTime.TotalMilliseconds / time.TotalMilliseconds);

            position += delta * direction;

            if ((direction < 0 && position <= 0) || (direction > 0 && position >= 1))
            {
                position = MathHelper.Clamp(position, 0, 1);
                return false;
            }
            return true;
        }

        public virtual void HandleInput(InputState input) { }

        public virtual void Draw(GameTime gameTime) { }

        /// <summary>
        /// Removes the screen at once when it has no off transition; otherwise it transitions off
        /// first.
        /// </summary>
        public void ExitScreen()
        {
            if (TransitionOffTime == TimeSpan.Zero)
                ScreenManager.RemoveScreen(this);
            else
                IsExiting = true;
        }
    }
}
