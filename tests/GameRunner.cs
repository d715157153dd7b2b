using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Awakener;
using Microsoft.Xna.Framework;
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

        /// <summary>
        /// The updates of the running games. A frame runs more than one when it falls behind, as on
        /// a busy machine, and game time advances with each.
        /// </summary>
        internal static int Updates { get; private set; }

        private class UpdateCounter : GameComponent
        {
            internal UpdateCounter(XNAGame game) : base(game)
            {
                // Before the screens, so that what a script logs in an update counts that update.
                UpdateOrder = -1;
            }

            public override void Update(GameTime gameTime) => Updates++;
        }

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
            OnGameThread(() =>
            {
                // The engine keeps its state in statics: the last game's would pass for this one's.
                Game1.GR = null;
                using (XNAGame game = new XNAGame(new ScriptDelegates(CSharpScript.Load, CSharpScript.Serialize, CSharpScript.Deserialize, typeof(CSharpScript))))
                {
                    game.Components.Add(new UpdateCounter(game));
                    test(game);
                }
            });
        }

        /// <summary>
        /// Runs the work on the game thread and waits for it. The first use of the activity makes
        /// its thread Android's main thread (Game1.OnUIThread), as the desktop program's own thread
        /// is, so whatever reaches it goes through here.
        /// </summary>
        internal static void OnGameThread(Action work)
        {
            TaskCompletionSource done = new TaskCompletionSource();
            gameThreadWork.Add(() =>
            {
                try
                {
                    work();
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
        /// Steps until the condition holds and returns the updates it took; fails after 400 frames.
        /// </summary>
        internal static int Step(XNAGame game, Func<bool> until)
        {
            int updates = Updates;
            for (int frames = 0; !until(); frames++)
            {
                Assert.True(frames < 400, "the game did not get there in 400 frames");
                game.RunOneFrame();
            }
            return Updates - updates;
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
