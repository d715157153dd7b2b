using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Mivivex.XAGE.dll
{
    /// <summary>
    /// Holds the stack of screens. Every screen is updated from the top down, only the topmost
    /// active screen gets the input, and screens are drawn from the bottom up.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        private List<GameScreen> screens = new List<GameScreen>();
        private List<GameScreen> screensToUpdate = new List<GameScreen>();
        private InputState input = new InputState();
        private Texture2D blankTexture;
        private bool isInitialized;

        public SpriteBatch SpriteBatch { get; private set; }
        /// <summary>
        /// The font of the engine's own screens; null when the file is missing.
        /// </summary>
        public SpriteFont Font { get; private set; }

        public ScreenManager(Game game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            isInitialized = true;
        }

        protected override void LoadContent()
        {
            SpriteBatch = new SpriteBatch(GraphicsDevice);
            blankTexture = new Texture2D(GraphicsDevice, 1, 1);
            blankTexture.SetData(new[] { Color.White });

            // The same required font Game1 loads for its verbs.
            Font = Loader.LoadSpriteFont<SpriteFont>("Art/Fonts/default_verb", new ZipLoader(Game.Services, System.IO.Path.Combine(XNAGame.TitleLocation, "Content")));

            foreach (GameScreen screen in screens)
                screen.LoadContent();
        }

        protected override void UnloadContent()
        {
            foreach (GameScreen screen in screens)
                screen.UnloadContent();
        }

        public override void Update(GameTime gameTime)
        {
            input.Update();

            // A copy, so screens can add or remove screens while being updated.
            screensToUpdate.Clear();
            screensToUpdate.AddRange(screens);

            bool otherScreenHasFocus = !Game.IsActive;
            bool coveredByOtherScreen = false;

            while (screensToUpdate.Count > 0)
            {
                GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];
                screensToUpdate.RemoveAt(screensToUpdate.Count - 1);

                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                if (screen.ScreenState == ScreenState.TransitionOn || screen.ScreenState == ScreenState.Active)
                {
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(input);
                        otherScreenHasFocus = true;
                    }

                    if (!screen.IsPopup)
                        coveredByOtherScreen = true;
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            foreach (GameScreen screen in screens)
            {
                if (screen.ScreenState == ScreenState.Hidden)
                    continue;

                screen.Draw(gameTime);
            }
        }

        /// <summary>
        /// The screen is on the stack before its LoadContent runs, so screens it adds while
        /// loading go above it.
        /// </summary>
        public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer)
        {
            screen.ControllingPlayer = controllingPlayer;
            screen.ScreenManager = this;
            screen.IsExiting = false;

            screens.Add(screen);

            if (isInitialized)
                screen.LoadContent();
        }

        /// <summary>
        /// Removes at once, without an off transition. Use GameScreen.ExitScreen for that.
        /// </summary>
        public void RemoveScreen(GameScreen screen)
        {
            screens.Remove(screen);
            screensToUpdate.Remove(screen);

            if (isInitialized)
                screen.UnloadContent();
        }

        public GameScreen[] GetScreens()
        {
            return screens.ToArray();
        }

        /// <summary>
        /// Removes every gameplay screen at once. Game1 keeps its state in statics, so the old
        /// screen must be gone before a new one is built.
        /// </summary>
        public void ExitGame1Screen()
        {
            foreach (GameScreen screen in GetScreens())
                if (screen is Game1)
                    RemoveScreen(screen);
        }

        /// <summary>
        /// Covers the viewport with the colour at opacity alpha (0-255), inside a batch that has
        /// already begun.
        /// </summary>
        public void FadeBackBufferToColour(SpriteBatch spriteBatch, Color fadeColor, int alpha)
        {
            Viewport viewport = GraphicsDevice.Viewport;
            spriteBatch.Draw(blankTexture, new Rectangle(0, 0, viewport.Width, viewport.Height), fadeColor * (alpha / 255f));
        }

        public void FadeBackBufferToBlackWithSB(SpriteBatch spriteBatch, int alpha)
        {
            FadeBackBufferToColour(spriteBatch, Color.Black, alpha);
        }
    }
}
