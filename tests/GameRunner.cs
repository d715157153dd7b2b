using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Awakener;
using Mivivex.XAGE.dll;
using Mivivex.XAGE.Global;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the game as the desktop program does and steps it frame by frame. MonoGame runs
    /// every game of a process on the thread that started the first one, so all of it runs there.
    /// </summary>
    internal static class GameRunner
    {
        private static readonly BlockingCollection<Action> gameThreadWork = new BlockingCollection<Action>();

        static GameRunner()
        {
            // Saved games go to a container under the user's data folder: a fresh one per run.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", System.IO.Directory.CreateTempSubdirectory().FullName);
            new Thread(() => { foreach (Action work in gameThreadWork.GetConsumingEnumerable()) work(); }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Runs the test with a new game at its title room, then ends the game.
        /// </summary>
        internal static void Play(Action<XNAGame> test)
        {
            Start(game =>
            {
                Step(game, () => InRoom("Intro"));
                test(game);
            });
        }

        /// <summary>
        /// Runs the test with a new game from its first frame, then ends the game.
        /// </summary>
        internal static void Start(Action<XNAGame> test)
        {
            TaskCompletionSource done = new TaskCompletionSource();
            gameThreadWork.Add(() =>
            {
                try
                {
                    // The engine keeps its state in statics: the last game's would pass for this one's.
                    Game1.GR = null;
                    using (XNAGame game = new XNAGame(new ScriptDelegates(CSharpScript.Load, CSharpScript.Serialize, CSharpScript.Deserialize, typeof(CSharpScript))))
                    {
                        test(game);
                    }
                    done.SetResult();
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            done.Task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// Runs the test in a new game in Town.
        /// </summary>
        internal static void PlayInTown(Action<XNAGame> test)
        {
            Play(game =>
            {
                Click(Game1.GC.GETObjChar("Intro", "oNewgame"), CursorMode.eModeInteract);
                Step(game, () => InRoom("Town"));
                test(game);
            });
        }

        /// <summary>
        /// The room is on screen and no script runs.
        /// </summary>
        internal static bool InRoom(string room)
        {
            return Game1.GR != null && Game1.CURRENT_ROOM != null && Game1.CURRENT_ROOM.id == room && Game1.GR.csScript.ScriptCount == 0;
        }

        internal static CSharpScript Scripts => (CSharpScript)Game1.GR.csScript.GetCurrentScriptInstance();

        /// <summary>
        /// Steps until the condition holds and returns the frames it took; fails after 400.
        /// </summary>
        internal static int Step(XNAGame game, Func<bool> until)
        {
            int frames = 0;
            for (; !until(); frames++)
            {
                Assert.True(frames < 400, "the game did not get there in 400 frames");
                game.RunOneFrame();
            }
            return frames;
        }

        /// <summary>
        /// A left click with the cursor on the thing, as the engine offers it to the scripts.
        /// </summary>
        internal static void Click(GObject thing, CursorMode mode)
        {
            Game1.CURSOR.cursorMode = (int)mode;
            Game1.CURSOR.x = (thing.x1 + thing.x2) / 2;
            Game1.CURSOR.y = (thing.y1 + thing.y2) / 2;
            Assert.True(Game1.GR.PreProcessClick(MouseButton.eMouseLeft));
        }
    }
}
