using Microsoft.Xna.Framework;

namespace Mivivex.XAGE.dll
{
    /// <summary>
    /// Exits every current screen and, once they are all gone, adds the screens to load. Game1
    /// keeps its state in statics, so a new one must not start while an old one still runs.
    /// </summary>
    public class LoadingScreen : GameScreen
    {
        private GameScreen[] screensToLoad;

        private LoadingScreen(GameScreen[] screensToLoad)
        {
            this.screensToLoad = screensToLoad;
        }

        /// <summary>
        /// loadingIsSlow is accepted for the callers; the screens are added as soon as the others
        /// have left.
        /// </summary>
        public static void Load(ScreenManager screenManager, bool loadingIsSlow, PlayerIndex? controllingPlayer, params GameScreen[] screensToLoad)
        {
            foreach (GameScreen screen in screenManager.GetScreens())
                screen.ExitScreen();

            screenManager.AddScreen(new LoadingScreen(screensToLoad), controllingPlayer);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (ScreenManager.GetScreens().Length != 1)
                return;

            ScreenManager.RemoveScreen(this);

            foreach (GameScreen screen in screensToLoad)
                ScreenManager.AddScreen(screen, ControllingPlayer);

            ScreenManager.Game.ResetElapsedTime();
        }
    }
}
