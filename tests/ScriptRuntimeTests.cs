/*
 * Runs real scripts in a live game. GameRunner.PlayInTown starts the game in Town; UseTestTown
 * installs a TestTown as the town's script object, and the tests then start room methods by name
 * through the engine and step frames until a condition holds. TestTown's hooks log each step with
 * its Frame, so the order and timing of blocking calls such as Say, Walk and Wait can be checked
 * afterwards. The engine and room live in shared statics, so UseTestTown must run before a test
 * starts a method.
 */
using System;
using System.Collections.Generic;
using Awakener;
using Mivivex.XAGE.dll;
using Mivivex.XAGE.Global;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Scripts run by the engine of a running game, in the game's own town room with a few hooks
    /// that block.
    /// </summary>
    public class ScriptRuntimeTests
    {
        /// <summary>
        /// Overrides the game's own town hooks so the engine, which looks methods up by name, runs
        /// these bodies instead.
        /// </summary>
        private class TestTown : Room_Town
        {
            public readonly List<string> Log = new List<string>();
            /// <summary>
            /// Captured when the object is built; UseTestTown builds it and sets it up straight
            /// away.
            /// </summary>
            private readonly int firstUpdate = GameRunner.Updates;

            /// <summary>
            /// The game's updates since the room was set up: game time, in units.
            /// </summary>
            public int Frame => GameRunner.Updates - firstUpdate;

            /// <summary>
            /// Each log line ends with the current frame so the test can parse it back; Say and
            /// Walk block, so the frames rise between lines.
            /// </summary>
            public override void hTree_Look()
            {
                Log.Add("say one " + Frame);
                player.Say("one");
                Log.Add("say two " + Frame);
                player.Say("two");
                Log.Add("walk " + Frame);
                player.Walk(60, 160, eBlock);
                Log.Add("end " + Frame);
            }

            public override void hPlant_Look()
            {
                // Blocks this script only, for four units of game time.
                Wait(4);
                Log.Add("waited " + Frame);
            }

            public override void hSign_Look()
            {
                // Throws so a test can check that the engine ends this script alone.
                throw new InvalidOperationException("script error");
            }

            public override void hLamp_Look()
            {
                // A single short Say, used as a repeating script.
                player.Say("tick");
            }

            /// <summary>
            /// Logs on load, so an empty log shows that no entry script ran.
            /// </summary>
            public override void room_Load()
            {
                Log.Add("load");
            }
        }

        /// <summary>
        /// on_mouse_click is a plain public method, not an override; the engine finds it by name.
        /// </summary>
        private class ClickingTown : TestTown
        {
            public void on_mouse_click(MouseButton button)
            {
                Log.Add("click " + button);
            }
        }

        /// <summary>
        /// Registering the object in GameRunner.Scripts before Setup makes the engine route Town's
        /// methods to it.
        /// </summary>
        private static TestTown UseTestTown(TestTown town = null)
        {
            town = town ?? new TestTown();
            GameRunner.Scripts.room_Town = town;
            town.Setup(Game1.GR, Game1.GC);
            return town;
        }

        [Fact]
        public void SayTwiceThenWalkRunsInOrderWithFramesBetween()
        {
            GameRunner.PlayInTown(game =>
            {
                TestTown town = UseTestTown();
                // True means the method was found and started; "one" is already on screen before
                // any frame runs, so the script runs straight up to its first blocking call.
                Assert.True(Game1.GR.csScript.RunExternalRoomMethod(Game1.CURRENT_ROOM, "hTree_Look"));
                Assert.Equal("one", Game1.PLAYER.DialogueOverlay.TextLines[0].Text);
                // Steps frames until the engine has no scripts left.
                GameRunner.Step(game, () => Game1.GR.csScript.ScriptCount == 0);

                Assert.Equal(4, town.Log.Count);
                string[] steps = { "say one", "say two", "walk", "end" };
                for (int i = 0; i < steps.Length; i++)
                    Assert.StartsWith(steps[i] + " ", town.Log[i]);
                // Each frame number follows the last space of its line.
                int[] frames = town.Log.ConvertAll(line => int.Parse(line.Substring(line.LastIndexOf(' ') + 1))).ToArray();
                // Strictly rising frames show that each Say and the Walk took at least one frame
                // before the next step.
                Assert.True(frames[0] < frames[1] && frames[1] < frames[2] && frames[2] < frames[3]);
                Assert.Equal(60, Game1.PLAYER.x);
                Assert.Equal(160, Game1.PLAYER.y);
            });
        }

        [Fact]
        public void WaitParksTheScriptForItsTime()
        {
            GameRunner.PlayInTown(game =>
            {
                TestTown town = UseTestTown();
                Assert.True(Game1.GR.csScript.RunExternalRoomMethod(Game1.CURRENT_ROOM, "hPlant_Look"));
                GameRunner.Step(game, () => Game1.GR.csScript.ScriptCount == 0);

                // Wait(4) is four units of 0.025 s, one unit a frame.
                Assert.StartsWith("waited ", Assert.Single(town.Log));
                // Substring(7) skips the seven characters of "waited "; the range allows a frame
                // or two either side of the four waited.
                Assert.InRange(int.Parse(town.Log[0].Substring(7)), 4, 6);
            });
        }

        [Fact]
        public void AFailingScriptEndsAloneAndMissingMethodsDoNotStart()
        {
            GameRunner.PlayInTown(game =>
            {
                UseTestTown();
                // The method counts as started even though it threw, and the engine holds no
                // script right afterwards.
                Assert.True(Game1.GR.csScript.RunExternalRoomMethod(Game1.CURRENT_ROOM, "hSign_Look"));
                Assert.Equal(0, Game1.GR.csScript.ScriptCount);
                // A missing method, an unknown room and a click handler that TestTown lacks all
                // return false.
                Assert.False(Game1.GR.csScript.RunExternalRoomMethod(Game1.CURRENT_ROOM, "noSuchMethod"));
                Assert.False(Game1.GR.csScript.RunExternalRoomMethod(new Room { id = "Nowhere" }, "room_Load"));
                Assert.False(Game1.GR.csScript.RunExternalMouseClickMethod(Game1.CURRENT_ROOM, "on_mouse_click", MouseButton.eMouseLeft));
                // A frame later the game is still in Town, so the failure did not stop it.
                game.RunOneFrame();
                Assert.True(GameRunner.InRoom("Town"));
            });
        }

        [Fact]
        public void ARoomThatHandlesAClickKeepsItFromTheGlobalScript()
        {
            GameRunner.PlayInTown(game =>
            {
                TestTown town = UseTestTown(new ClickingTown());
                // Saved so the test can show the right click changed nothing in the global cursor
                // handling.
                int mode = Game1.CURSOR.cursorMode;
                // True means the room's own on_mouse_click took the click.
                Assert.True(Game1.GR.PreProcessClick(MouseButton.eMouseRight));
                Assert.Equal("click eMouseRight", Assert.Single(town.Log));
                Assert.Equal(mode, Game1.CURSOR.cursorMode);
            });
        }

        [Fact]
        public void ARestoredRoomEnteredFromAnotherThreadRunsNoEntryScript()
        {
            GameRunner.PlayInTown(game =>
            {
                TestTown town = UseTestTown();
                // -1 is a sentinel that the room change overwrites, which tells the test when the
                // change has finished.
                Game1.PLAYER.previousRoomIntIndex = -1;
                // ChangeRoom1 is called from a worker thread, and Wait blocks until that call
                // returns; the change then completes on the game's frames.
                System.Threading.Tasks.Task.Run(() => Game1.GR.ChangeRoom1("Town", true, true)).Wait();
                GameRunner.Step(game, () => Game1.PLAYER.previousRoomIntIndex != -1);
                // An empty log shows that room_Load, which would log "load", did not run.
                Assert.Empty(town.Log);
            });
        }

        [Fact]
        public void RepeatingScriptsDoNotHoldTheGameAndKillSparesThemUnlessAsked()
        {
            GameRunner.PlayInTown(game =>
            {
                UseTestTown();
                TaskScriptEngine engine = Game1.GR.csScript;
                // The third argument marks the script as repeating; such a script is not counted,
                // and asking for the same one again returns false.
                Assert.True(engine.RunExternalRoomMethod(Game1.CURRENT_ROOM, "hLamp_Look", true));
                Assert.Equal(0, engine.ScriptCount);
                Assert.False(engine.RunExternalRoomMethod(Game1.CURRENT_ROOM, "hLamp_Look", true));

                // An ordinary blocking script is counted.
                Assert.True(engine.RunExternalRoomMethod(Game1.CURRENT_ROOM, "hTree_Look"));
                Assert.Equal(1, engine.ScriptCount);
                // Passing false spares repeating scripts, so hLamp_Look is still listed while the
                // count falls to zero.
                engine.KillAllRunningScripts(null, false);
                Assert.Equal(0, engine.ScriptCount);
                Assert.Contains(engine.GetCurrentScriptsDebug(), name => name.Contains("hLamp_Look"));
                // Passing true removes the repeating script as well.
                engine.KillAllRunningScripts(null, true);
                Assert.Empty(engine.GetCurrentScriptsDebug());
            });
        }
    }
}
