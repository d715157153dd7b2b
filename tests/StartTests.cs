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
                Assert.All(new[] { intro.oTitle, intro.oAwakener, intro.oNewgame, intro.oContinue, intro.oQuit, intro.oPorted }, Assert.NotNull);

                GameRunner.Click(Game1.GC.GETObjChar("Intro", "oNewgame"), CursorMode.eModeInteract);
                GameRunner.Step(game, () => GameRunner.InRoom("Town"));
                Assert.Equal("Town", Game1.PLAYER.inRoom);
            });
        }
    }
}
