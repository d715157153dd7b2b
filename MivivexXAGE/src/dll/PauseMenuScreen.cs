using Microsoft.Xna.Framework;

namespace Mivivex.XAGE.dll
{
    /// <summary>
    /// The engine's own pause menu over the game, used when GS.xageMenu_UsePause is set: resumes,
    /// or quits to the start menu.
    /// </summary>
    public class PauseMenuScreen : MenuScreen
    {
        public PauseMenuScreen()
            : base("Paused", "Resume", "Quit")
        {
            IsPopup = true;
        }

        protected override void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            if (entryIndex == 0)
            {
                ExitScreen();
                return;
            }

            // As when a save is loaded: the game screen goes at once and its scripts are killed.
            ScreenManager.ExitGame1Screen();
            Game1.GR.KillAllScripts();
            LoadingScreen.Load(ScreenManager, false, ControllingPlayer, new StartMenuScreen());
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }
    }
}
