/*
 * Starts the whole game. A normal start must show the intro with its objects and reach Town after
 * New game is clicked; a version mismatch must show an error screen instead of the game.
 */
using System.Linq;
using Awakener;
using Awakener.Base;
using Mivivex.XAGE.dll;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void DesktopStartShowsIntroAndANewGameReachesTown()
        {
            GameRunner.Play(game =>
            {
                Assert.Equal("cFadi", Game1.PLAYER.id);
                AutoRoom_Intro intro = GameRunner.Scripts.room_Intro;
                // Each intro object field of the room script must be bound once the game has
                // started.
                Assert.All(new[] { intro.oTitle, intro.oAwakener, intro.oNewgame, intro.oContinue, intro.oQuit, intro.oPorted }, Assert.NotNull);

                // Clicks the New game object in interact mode, as a player would.
                GameRunner.Click(Game1.GC.GETObjChar("Intro", "oNewgame"), CursorMode.eModeInteract);
                GameRunner.Step(game, () => GameRunner.InRoom("Town"));
                Assert.Equal("Town", Game1.PLAYER.inRoom);
            });
        }

        [Fact]
        public void AGameOfAnotherVersionShowsAnErrorInsteadOfTheGame()
        {
            float version = XNAGame.version;
            // Changes a static that other tests also read, so the finally block puts it back even
            // when an assertion fails.
            XNAGame.version = version + 1;
            try
            {
                GameRunner.Start(game =>
                {
                    // Waits for the error screen, checks that no room was loaded, then waits until
                    // the game screen is removed.
                    GameRunner.Step(game, () => game.screenManager.GetScreens().Any(screen => screen is ErrorMessageBoxScreen));
                    Assert.Null(Game1.CURRENT_ROOM);
                    GameRunner.Step(game, () => !game.screenManager.GetScreens().Any(screen => screen is Game1));
                });
            }
            finally
            {
                XNAGame.version = version;
            }
        }
    }
}
