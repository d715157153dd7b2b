using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Awakener;
using Awakener.Base;
using Microsoft.Xna.Framework;
using Mivivex.XAGE.dll;
using Mivivex.XAGE.Global;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class StartTests
    {
        // MonoGame runs every game of a process on the thread that started the first one.
        private static readonly BlockingCollection<Action> gameThreadWork = new BlockingCollection<Action>();

        static StartTests()
        {
            new Thread(() => { foreach (Action work in gameThreadWork.GetConsumingEnumerable()) work(); }) { IsBackground = true }.Start();
        }

        private static Task OnGameThread(Action action)
        {
            TaskCompletionSource done = new TaskCompletionSource();
            gameThreadWork.Add(() =>
            {
                try { action(); done.SetResult(); }
                catch (Exception e) { done.SetException(e); }
            });
            return done.Task;
        }

        private static ScriptDelegates Delegates()
        {
            return new ScriptDelegates(CSharpScript.Load, CSharpScript.Serialize, CSharpScript.Deserialize, typeof(CSharpScript));
        }

        private static bool InRoom(string room)
        {
            return Game1.GR != null && Game1.CURRENT_ROOM != null && Game1.CURRENT_ROOM.id == room && Game1.GR.csScript.ScriptCount == 0;
        }

        private static void AssertIntroBound()
        {
            Assert.Equal("cFadi", Game1.PLAYER.id);
            CSharpScript scripts = (CSharpScript)Game1.GR.csScript.GetCurrentScriptInstance();
            AutoRoom_Intro intro = scripts.room_Intro;
            Assert.All(new[] { intro.oTitle, intro.oAwakener, intro.oNewgame, intro.oContinue, intro.oQuit, intro.oPorted }, Assert.NotNull);
        }

        [Fact]
        public void DesktopStartShowsIntroAndANewGameReachesTown()
        {
            Game1.GR = null;
            OnGameThread(() =>
            {
                // Not disposed: a game disposed before another runs leaves MonoGame unable to end the next one.
                XNAGame game = new XNAGame(Delegates());
                XNAGame.DebuggingAllowed = false;
                for (int frame = 0; frame < 200 && !InRoom("Intro"); frame++)
                    game.RunOneFrame();
                Assert.True(InRoom("Intro"));
                AssertIntroBound();

                GObject newGame = Game1.GC.GETObjChar("Intro", "oNewgame");
                Game1.CURSOR.x = newGame.x;
                Game1.CURSOR.y = newGame.y - 4;
                Assert.True(Game1.GR.PreProcessClick(MouseButton.eMouseLeft));
                for (int frame = 0; frame < 200 && !InRoom("Town"); frame++)
                    game.RunOneFrame();
                Assert.True(InRoom("Town"));
                Assert.Equal("Town", Game1.PLAYER.inRoom);
            }).GetAwaiter().GetResult();
        }
    
        [Fact]
        public void AndroidActivityStartShowsIntro()
        {
            Game1.GR = null;
            Task host = OnGameThread(() => new Activity1().Create(null));
            SpinWait.SpinUntil(() => InRoom("Intro") || host.IsCompleted, TimeSpan.FromSeconds(60));
            Assert.True(InRoom("Intro"));
            AssertIntroBound();
            XNAGame.XnaGameRef.Exit();
            Assert.True(host.Wait(TimeSpan.FromSeconds(30)));
        }
    }
}
