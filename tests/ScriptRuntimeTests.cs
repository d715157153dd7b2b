using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Awakener;
using Microsoft.Xna.Framework;
using Mivivex.XAGE.dll;
using Mivivex.XAGE.Global;
using Xunit;

namespace Tests
{
    public class ScriptRuntimeTests
    {
        /// <summary>
        /// The blocking part of a character, as GObject does it: an action stores and blocks the
        /// running script, and ending the action (a frame later) resumes it.
        /// </summary>
        private class Actor
        {
            public readonly List<string> Log = new List<string>();
            private TaskScript BlockingScript;

            public void Say(string text)
            {
                Log.Add("say " + text);
                CSScriptStatusUtil.Block(ref BlockingScript);
            }

            public void Walk(int x, int y)
            {
                Log.Add("walk " + x + "," + y);
                CSScriptStatusUtil.BlockOrNot(BlockingStyle.eBlock, ref BlockingScript);
            }

            public void EndAction()
            {
                TaskScript script = BlockingScript;
                BlockingScript = null;
                script.AdvanceScriptAndPauseMain();
            }
        }

        /// <summary>
        /// The game's town room with hooks that block.
        /// </summary>
        private class TestTown : Room_Town
        {
            public readonly Actor cTest = new Actor();

            public override void room_AfterFadeIn()
            {
                cTest.Say("one");
                cTest.Say("two");
                cTest.Walk(10, 20);
                cTest.Log.Add("end");
            }

            public override void room_Load()
            {
                Wait(4);
                cTest.Log.Add("waited");
            }

            public override void repeatedly_execute_always()
            {
                cTest.Say("tick");
            }

            public override void hTree_Look()
            {
                throw new InvalidOperationException("script error");
            }
        }

        private static readonly Room Town = new Room { id = "Town" };

        /// <summary>
        /// The game's CSharpScript over an empty GameContent, with TestTown as its town room. The
        /// engine is made without its constructor (which needs the running game); Wait needs GR,
        /// csScript and UnitOfTime (0.025 s).
        /// </summary>
        private static TaskScriptEngine StartEngine(TestTown town)
        {
            Game1 game = (Game1)RuntimeHelpers.GetUninitializedObject(typeof(Game1));
            typeof(Game1).GetField("GR", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, game);
            typeof(Game1).GetField("UnitOfTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0.025f);
            GameContent content = new GameContent();
            TaskScriptEngine engine = new TaskScriptEngine(game, content, CSharpScript.Load, typeof(CSharpScript));
            game.csScript = engine;
            engine.StartNew();
            CSharpScript script = (CSharpScript)engine.GetCurrentScriptInstance();
            script.room_Town = town;
            town.Setup(game, content);
            return engine;
        }

        [Fact]
        public void SayTwiceThenWalkRunsInOrderWithFramesBetween()
        {
            TestTown town = new TestTown();
            TaskScriptEngine engine = StartEngine(town);

            Assert.True(engine.RunExternalRoomMethod(Town, "room_AfterFadeIn"));
            for (int frame = 1; engine.ScriptCount > 0; frame++)
            {
                town.cTest.Log.Add("frame " + frame);
                town.cTest.EndAction();
            }

            Assert.Equal(new[] { "say one", "frame 1", "say two", "frame 2", "walk 10,20", "frame 3", "end" }, town.cTest.Log);
            Assert.True(TaskScriptEngine.IsMainThread());
        }

        [Fact]
        public void WaitParksTheScriptForItsTime()
        {
            TestTown town = new TestTown();
            TaskScriptEngine engine = StartEngine(town);
            GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.04));

            // Wait(4) is 0.1 s.
            Assert.True(engine.RunExternalRoomMethod(Town, "room_Load"));
            engine.UpdateAll(frame);
            engine.UpdateAll(frame);
            Assert.Equal(1, engine.ScriptCount);
            Assert.Empty(town.cTest.Log);

            engine.UpdateAll(frame);
            Assert.Equal(0, engine.ScriptCount);
            Assert.Equal(new[] { "waited" }, town.cTest.Log);
        }

        [Fact]
        public void AFailingScriptEndsAloneAndMissingMethodsDoNotStart()
        {
            TaskScriptEngine engine = StartEngine(new TestTown());

            Assert.True(engine.RunExternalRoomMethod(Town, "hTree_Look"));
            Assert.Equal(0, engine.ScriptCount);
            Assert.False(engine.RunExternalRoomMethod(Town, "noSuchMethod"));
            Assert.False(engine.RunExternalRoomMethod(new Room { id = "Nowhere" }, "room_Load"));
            Assert.False(engine.RunExternalMouseClickMethod(Town, "on_mouse_click", MouseButton.eMouseLeft));
        }

        [Fact]
        public void RepeatingScriptsDoNotHoldTheGameAndKillSparesThemUnlessAsked()
        {
            TestTown town = new TestTown();
            TaskScriptEngine engine = StartEngine(town);

            Assert.True(engine.RunExternalRoomMethod(Town, "repeatedly_execute_always", true));
            Assert.Equal(0, engine.ScriptCount);
            Assert.False(engine.RunExternalRoomMethod(Town, "repeatedly_execute_always", true));

            engine.RunExternalRoomMethod(Town, "room_AfterFadeIn");
            Assert.Equal(1, engine.ScriptCount);

            engine.KillAllRunningScripts(null, false);
            Assert.Equal(0, engine.ScriptCount);
            Assert.Single(engine.GetCurrentScriptsDebug());
            engine.KillAllRunningScripts(null, true);
            Assert.Empty(engine.GetCurrentScriptsDebug());
            Assert.Equal(new[] { "say tick", "say one" }, town.cTest.Log);
        }
    }
}
