using Microsoft.Xna.Framework;

namespace Mivivex.XAGE.dll
{
    /// <summary>
    /// Shows an error over the screens below until the player dismisses it. When nothing else is
    /// left to run, dismissing it ends the game.
    /// </summary>
    public class ErrorMessageBoxScreen : MenuScreen
    {
        public ErrorMessageBoxScreen(string msg)
            : base(msg, "OK")
        {
            IsPopup = true;
        }

        protected override void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            ExitScreen();

            foreach (GameScreen screen in ScreenManager.GetScreens())
                if (!screen.IsExiting)
                    return;

            ScreenManager.Game.Exit();
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            OnSelectEntry(0, playerIndex);
        }
    }
}
