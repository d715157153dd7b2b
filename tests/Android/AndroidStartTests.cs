/*
 * Starts the game as the Android host does, by calling the activity's create step on a
 * long-running task. It waits for the title room to be up with no script running, then checks the
 * player and the title screen's objects, and ends the game.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Awakener;
using Awakener.Base;
using Mivivex.XAGE.dll;
using Xunit;

namespace AndroidTests
{
    public class AndroidStartTests
    {
        private static bool AtIntro()
        {
            return Game1.GR != null && Game1.CURRENT_ROOM != null && Game1.CURRENT_ROOM.id == "Intro" && Game1.GR.csScript.ScriptCount == 0;
        }

        [Fact]
        public void ActivityStartShowsIntro()
        {
            // The host creates the activity and calls its create step, which runs the game.
            Task host = Task.Factory.StartNew(() => new Activity1().Create(null), TaskCreationOptions.LongRunning);
            // SpinUntil also stops when the host task completes, as it does if starting fails, so
            // the assert below reports that at once instead of after the full minute.
            SpinWait.SpinUntil(() => AtIntro() || host.IsCompleted, TimeSpan.FromSeconds(60));
            Assert.True(AtIntro());
            Assert.Equal("cFadi", Game1.PLAYER.id);
            AutoRoom_Intro intro = ((CSharpScript)Game1.GR.csScript.GetCurrentScriptInstance()).room_Intro;
            Assert.All(new[] { intro.oTitle, intro.oAwakener, intro.oNewgame, intro.oContinue, intro.oQuit, intro.oPorted }, Assert.NotNull);

            // Exit should end the run so that Create returns; the 30-second wait checks that the
            // host task then completes.
            XNAGame.XnaGameRef.Exit();
            Assert.True(host.Wait(TimeSpan.FromSeconds(30)));
        }
    }
}
