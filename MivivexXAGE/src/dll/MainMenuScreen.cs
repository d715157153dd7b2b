using Microsoft.Xna.Framework;

namespace Mivivex.XAGE.dll
{
    /// <summary>
    /// The engine's own main menu, used when GS.xageMenu_Use is set: starts the game or quits.
    /// </summary>
    public class MainMenuScreen : MenuScreen
    {
        public MainMenuScreen()
            : base(XNAGame.GS.gameID, "Start game", "Quit")
        {
        }

        protected override void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            if (entryIndex == 0)
            {
                // The player who started the game controls it.
                XNAGame.XnaGameRef.ControllingPlayerBackup = playerIndex;
                LoadingScreen.Load(ScreenManager, false, playerIndex, new Game1("Game.xml", XNAGame.GCType.Game, false));
            }
            else
            {
                ScreenManager.Game.Exit();
            }
        }
    }
}
