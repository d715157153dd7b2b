/*
 * Plays the game through its engine hooks. Most tests start a new game in Town through
 * GameRunner.PlayInTown. They then drive it with simulated clicks, hand-built input states or
 * direct calls, and step frames until a condition holds. Town looks an id up in the Town room and
 * falls back to the global room, and Said joins what a character's dialogue overlay shows. Since
 * the engine keeps state in statics that outlive one game, some tests undo their changes to it
 * before the next game starts.
 */
using System.Linq;
using System.Reflection;
using Awakener;
using Awakener.Base;
using Mivivex.XAGE.dll;
using Mivivex.XAGE.Global;
using Mivivex.XAGE.Pathfinding;
using Mivivex.XAGE.Pathfinding.Math;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The game's hooks, played through the engine in a new game in Town.
    /// </summary>
    public class PlayTests
    {
        /// <summary>
        /// The ?? falls back to the GLOBAL room when Town has no object or character with that id.
        /// </summary>
        private static GObject Town(string id) => Game1.GC.GETObjChar("Town", id) ?? Game1.GC.GETObjChar("GLOBAL", id);

        /// <summary>
        /// Joins the overlay's lines with spaces, so a line wrapped over several rows compares as
        /// one sentence.
        /// </summary>
        private static string Said(GObject character) => string.Join(" ", character.DialogueOverlay.TextLines.Select(line => line.Text));

        [Fact]
        public void LookingAtAThingHasThePlayerNameIt()
        {
            GameRunner.PlayInTown(game =>
            {
                GameRunner.Click(Town("oSalt"), CursorMode.eModeLookat);
                Assert.True(Game1.PLAYER.Speaking);
                Assert.Equal("It's salt.", Said(Game1.PLAYER));
                // Step counts updates, not frames, so a frame that runs several updates counts
                // each of them. The line is expected to stay up for more than ten updates before
                // its script ends.
                Assert.True(GameRunner.Step(game, () => Game1.GR.csScript.ScriptCount == 0) > 10);
                Assert.False(Game1.PLAYER.Speaking);
            });
        }

        [Fact]
        public void InteractingWithAThingThatIsAnItemPicksItUp()
        {
            GameRunner.PlayInTown(game =>
            {
                GameRunner.Click(Town("oSalt"), CursorMode.eModeInteract);
                GameRunner.Step(game, () => Game1.GR.csScript.ScriptCount == 0);
                // The pickup adds the item to the inventory and hides the thing in the room.
                Assert.Contains("iSalt", Game1.PLAYER.inventory);
                Assert.False(Town("oSalt").Visible);

                // The reply is read straight after the click, with no frame stepped, so it is set
                // while the click is handled.
                GameRunner.Click(Town("oDress"), CursorMode.eModeInteract);
                Assert.Equal("That doesn't work.", Said(Game1.PLAYER));
            });
        }

        [Fact]
        public void TalkingToTheGuardHoldsHisDialogUntilGoodbye()
        {
            GameRunner.PlayInTown(game =>
            {
                GObject guard = Town("cGuard");
                GameRunner.Click(guard, CursorMode.eModeInteract);
                // The dialog buttons appear only after some frames, so the test steps until all
                // three are listed.
                GameRunner.Step(game, () => Game1.GUIButtonsDialogue.Count == 3);
                Assert.Equal(new[] { "Who are you?", "What is this place?", "Goodbye." }, Game1.GUIButtonsDialogue.Select(b => b.conversationOption.text));

                foreach (string option in new[] { "option1", "option3" })
                {
                    Game1.GR.HideConversationGUI();
                    GameContent gc = Game1.GC;
                    GObject player = Game1.PLAYER;
                    // DoClick takes the content and the player by ref, hence the locals.
                    Game1.GUIButtonsDialogue.First(b => b.conversationOption.id == option).DoClick(ref gc, ref player);
                    GameRunner.Step(game, () => guard.Speaking);
                    Assert.Equal(option == "option1" ? "I see." : "Goodbye.", Said(guard));
                    // One script may remain, which lets the test go on to the next option while
                    // the conversation itself is still running. Goodbye is chosen last, and the
                    // step below waits for the count to reach zero.
                    GameRunner.Step(game, () => !guard.Speaking && Game1.GR.csScript.ScriptCount <= 1);
                }

                GameRunner.Step(game, () => Game1.GR.csScript.ScriptCount == 0);
                // An empty cutSceneStatus shows that the conversation left no cut scene state
                // behind.
                Assert.Equal("", Game1.GC.cutSceneStatus);
            });
        }

        [Fact]
        public void APerPixelThingIsFoundOnlyOverItsOpaquePixels()
        {
            GameRunner.PlayInTown(game =>
            {
                GObject salt = Town("oSalt");
                // Per-pixel selection makes the hit depend on the texture's pixels at the point.
                // The test relies on a new texture reading as transparent, so the salt is not
                // found even with the cursor at its centre.
                salt.selectionType = GObject.selectionTypePerPixel;
                Texture2D texture = new Texture2D(game.GraphicsDevice, salt.Texture.Width, salt.Texture.Height);
                salt.Texture = texture;
                Game1.CURSOR.roomX = (salt.x1 + salt.x2) / 2;
                Game1.CURSOR.roomY = (salt.y1 + salt.y2) / 2;
                Assert.NotSame(salt, Game1.GR.GetObjectAtRoomXY(Game1.CURSOR.roomX, Game1.CURSOR.roomY, true));

                // With every pixel opaque white, the same point now finds the salt.
                texture.SetData(Enumerable.Repeat(Color.White, texture.Width * texture.Height).ToArray());
                Assert.Same(salt, Game1.GR.GetObjectAtRoomXY(Game1.CURSOR.roomX, Game1.CURSOR.roomY, true));
            });
        }

        [Fact]
        public void ConversationOptionsFitInsideTheirGuiWhereverItStands()
        {
            GameRunner.PlayInTown(game =>
            {
                GUI gui = Game1.GC.GETGUI("gDialogs");
                // Moving the GUI shows whether the buttons are placed relative to it and not at a
                // fixed spot.
                gui.x = 40;
                // Snacks has the game's longest dialog: all five options show.
                GameRunner.Click(Town("cSnacks"), CursorMode.eModeInteract);
                GameRunner.Step(game, () => Game1.GUIButtonsDialogue.Count > 0);
                Assert.Equal(5, Game1.GUIButtonsDialogue.Count);
                // Each button's whole rectangle must lie inside the GUI's rectangle, not just its
                // corner.
                Assert.All(Game1.GUIButtonsDialogue, b => Assert.True(gui.GetRectangle().Contains(new Rectangle(b.x, b.y, b.width, b.height))));

                // Sets up the same conversation again directly from its room, object and dialog
                // ids, to check that a second layout on the moved GUI also fits.
                Game1.GC.convRoomRef = "GLOBAL";
                Game1.GC.convObjectRef = "cSnacks";
                Game1.GC.convRef = "dSnacks";
                Game1.GR.InitSetupConversation(0);
                Assert.Equal(5, Game1.GUIButtonsDialogue.Count);
                Assert.All(Game1.GUIButtonsDialogue, b => Assert.True(gui.GetRectangle().Contains(new Rectangle(b.x, b.y, b.width, b.height))));
                // The list is static: the next game would take these options for its own.
                Game1.GUIButtonsDialogue.Clear();
            });
        }

        [Fact]
        public void RightClickSelectsTheNextCursorMode()
        {
            GameRunner.PlayInTown(game =>
            {
                int mode = Game1.CURSOR.cursorMode;
                InputState input = new InputState();
                // MouseState takes its buttons in the order left, middle, right, X1, X2, so the
                // single Pressed is the right button, at the centre of the screen.
                input.CurrentMouseStates[0] = new MouseState(game.GraphicsDevice.Viewport.Width / 2, game.GraphicsDevice.Viewport.Height / 2, 0, ButtonState.Released, ButtonState.Released, ButtonState.Pressed, ButtonState.Released, ButtonState.Released);
                Game1.GR.HandleInput(input);
                // HandleInput only takes the state; the frame that follows is what the test
                // expects to change the mode.
                game.RunOneFrame();
                Assert.NotEqual(mode, Game1.CURSOR.cursorMode);
            });
        }

        [Fact]
        public void ClickingAnItemInTheBarSelectsItForUseOnAThing()
        {
            GameRunner.PlayInTown(game =>
            {
                GameRunner.Click(Town("oSalt"), CursorMode.eModeInteract);
                GameRunner.Step(game, () => Game1.GR.csScript.ScriptCount == 0);

                GUI bar = Game1.GC.GETGUI("gGuibar");
                GUIControl window = bar.controls.First(c => c.id == "InventoryWindow1");
                // One pixel inside the window's top-left corner, found from the bar's position
                // plus the window's offset in the bar, is the first slot. It holds the salt just
                // picked up.
                Game1.CURSOR.x = bar.x + window.x + 1;
                Game1.CURSOR.y = bar.y + window.y + 1;
                Assert.True(Game1.GR.PreProcessClick(MouseButton.eMouseLeftInv));
                Assert.Equal("iSalt", Game1.PLAYER.activeInventoryObj.id);
                Assert.Equal((int)CursorMode.eModeUseinv, Game1.CURSOR.cursorMode);

                // Using the salt on the guard gets the default reply, and the script is stepped
                // out before the bar is clicked again.
                GameRunner.Click(Town("cGuard"), CursorMode.eModeUseinv);
                Assert.Equal("That doesn't work.", Said(Game1.PLAYER));
                GameRunner.Step(game, () => Game1.GR.csScript.ScriptCount == 0);

                Game1.CURSOR.x = bar.x + window.x + 1;
                Game1.CURSOR.y = bar.y + window.y + 1;
                // Clicking the same slot while its item is active clears the active item.
                Assert.True(Game1.GR.PreProcessClick(MouseButton.eMouseLeftInv));
                Assert.Null(Game1.PLAYER.activeInventoryObj);
            });
        }

        [Fact]
        public void TheHotspotLabelNamesWhatIsUnderTheMouse()
        {
            GameRunner.PlayInTown(game =>
            {
                GObject salt = Town("oSalt");
                int scale = (int)XNAGame.GS.universalScale;
                // Room coordinates become window pixels by adding the screen offset and then
                // multiplying by the scale. For example, x1 140, x2 160, offset 0 and scale 2 give
                // (150 + 0) * 2 = 300.
                int x = (salt.x1 + salt.x2) / 2 * scale + Game1.GR.localScreenOffsetX * scale, y = (salt.y1 + salt.y2) / 2 * scale + Game1.GR.localScreenOffsetY * scale;
                // Moves the real mouse, so the label comes from the engine's own hover tracking
                // and not from a cursor the test sets.
                Microsoft.Xna.Framework.Input.Mouse.SetPosition(x, y);
                GameRunner.Step(game, () => GameRunner.Scripts.room_GLOBAL.HotspotLabel.Text == "salt");

                // A left click to look, with the mouse held still, its button fed to the touch panel as the desktop does.
                Game1.CURSOR.cursorMode = (int)CursorMode.eModeLookat;
                // The private static delegate is read by reflection, so the test feeds touches
                // down the same path the desktop uses.
                var addTouchEvent = (System.Action<int, TouchLocationState, Vector2, bool>)typeof(XNAGame).GetField("addTouchEvent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                InputState input = new InputState();
                foreach (ButtonState left in new[] { ButtonState.Pressed, ButtonState.Released })
                {
                    addTouchEvent(0, left == ButtonState.Pressed ? TouchLocationState.Pressed : TouchLocationState.Released, new Vector2(x, y), true);
                    // Keeping the previous state as the last one makes the engine see a press and
                    // then a release, an edge on each of the two frames.
                    input.LastMouseStates[0] = input.CurrentMouseStates[0];
                    input.CurrentMouseStates[0] = new MouseState(x, y, 0, left, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
                    Game1.GR.HandleInput(input);
                    game.RunOneFrame();
                }
                Assert.Equal("It's salt.", Said(Game1.PLAYER));
                GameRunner.Step(game, () => Game1.GR.csScript.ScriptCount == 0);
                // Thirty more frames after the look ends check that the label still names the salt
                // while the mouse stays over it.
                for (int frame = 0; frame < 30; frame++)
                    game.RunOneFrame();
                Assert.Equal("salt", GameRunner.Scripts.room_GLOBAL.HotspotLabel.Text);
            });
        }

        /// <summary>
        /// Draws the thing alone on a clear room-sized target and counts the columns it covers.
        /// </summary>
        private static int DrawnWidth(XNAGame game, GObject thing)
        {
            GraphicsDevice device = game.GraphicsDevice;
            // A target the size of the room lets the thing draw at its room coordinates with
            // nothing cut off.
            int width = Game1.CURRENT_ROOM.width, height = Game1.CURRENT_ROOM.height;
            using RenderTarget2D target = new RenderTarget2D(device, width, height);
            using SpriteBatch batch = new SpriteBatch(device);
            device.SetRenderTarget(target);
            device.Clear(Color.Transparent);
            batch.Begin();
            thing.Draw(batch, device, false, false);
            batch.End();
            // Drawing goes back to the back buffer before the target's pixels are read.
            device.SetRenderTarget(null);
            Color[] pixels = new Color[width * height];
            target.GetData(pixels);
            // A column counts if any pixel in it has non-zero alpha, so the result is the width
            // the thing covers.
            return Enumerable.Range(0, width).Count(x => Enumerable.Range(0, height).Any(y => pixels[y * width + x].A > 0));
        }

        [Fact]
        public void AHiddenThingIsNotDrawnAndHalfScalingDrawsAtHalfSize()
        {
            GameRunner.PlayInTown(game =>
            {
                GObject salt = Town("oSalt");
                Assert.True(DrawnWidth(game, salt) > 0);
                salt.Visible = false;
                Assert.Equal(0, DrawnWidth(game, salt));

                GObject guard = Town("cGuard");
                int full = DrawnWidth(game, guard);
                guard.ManualScaling = true;
                guard.Scaling = 50;
                // The range allows for an odd width. A 31-column guard gives full / 2 = 15, so 14
                // to 16 passes.
                Assert.InRange(DrawnWidth(game, guard), full / 2 - 1, full / 2 + 1);
            });
        }

        [Fact]
        public void AThingWithoutViewsSpeaksAndFallsSilentAlsoWithALoopSet()
        {
            GameRunner.PlayInTown(game =>
            {
                GObject salt = Town("oSalt");
                int frame = salt.BodyAnimNum;
                // Loop -1 is no loop chosen and 0 a set loop. After each speech the frame must be
                // what it was, so speaking did not switch to a frame from a view the thing lacks.
                foreach (int loop in new[] { -1, 0 })
                {
                    salt.Loop = loop;
                    salt.Say("Salty.");
                    Assert.Equal("Salty.", Said(salt));
                    GameRunner.Step(game, () => !salt.Speaking);
                    Assert.Equal(frame, salt.BodyAnimNum);
                }
            });
        }

        [Fact]
        public void AWalkAtNoSpeedArrivesAndAPathPastAHoleKeepsToItsLine()
        {
            GameRunner.PlayInTown(game =>
            {
                GObject player = Game1.PLAYER;
                // At speed zero no distance is covered by speed, yet the walk is expected to end
                // exactly at its target.
                player.SetWalkSpeed(0, 0);
                player.Walk(100, 170, BlockingStyle.eNoBlock);
                GameRunner.Step(game, () => !player.Walking);
                Assert.Equal(new Vector2(100, 170), player.Position);

                // The line from (100, 110) to (180, 190) touches the hole only at two corners, so
                // the path takes it, but its steps between them fall inside the hole.
                Polygon floor = new Polygon { ID = "Floor" };
                // The outer square covers the 320 by 200 room. The hole spans (110, 120) to (130,
                // 140), a diagonal lying on the line y = x + 10.
                floor.Polygons.Add(new Vertices { Vectors = { new Vector2(0, 0), new Vector2(319, 0), new Vector2(319, 199), new Vector2(0, 199) } });
                floor.Polygons.Add(new Vertices { Hole = true, Vectors = { new Vector2(110, 120), new Vector2(130, 120), new Vector2(130, 140), new Vector2(110, 140) } });
                Game1.CURRENT_ROOM.CurrentFloor = new Floor { Polygon = floor };
                player.SetWalkSpeed(9, 9);
                player.SetPosition(100, 110);
                player.Walk(180, 190, BlockingStyle.eNoBlock);
                GameRunner.Step(game, () =>
                {
                    // Checked on every frame, so any step that leaves the line to go round the
                    // hole fails at once.
                    Assert.Equal(player.Position.X + 10, player.Position.Y);
                    return !player.Walking;
                });
                Assert.Equal(new Vector2(180, 190), player.Position);
            });
        }

        [Fact]
        public void WalkingAnywhereInARoomWithoutAFloorArrives()
        {
            GameRunner.Play(game =>
            {
                GObject player = Game1.PLAYER;
                int x = player.x + 40;
                Assert.Null(Game1.CURRENT_ROOM.CurrentFloor);
                // With no floor, eAnywhere lets the walk go straight 40 pixels to the right.
                player.Walk(x, player.y, BlockingStyle.eNoBlock, WalkWhere.eAnywhere);
                GameRunner.Step(game, () => !player.Walking);
                Assert.Equal(x, player.x);
            });
        }

        [Fact]
        public void ChangingRoomInHalfSizeCoordinatesKeepsTheOmittedCoordinate()
        {
            GameRunner.PlayInTown(game =>
            {
                GObject guard = Town("cGuard");
                Vector2 at = guard.Position;
                int town = Game1.GC.GETRoom("Town").IntIndex;
                XNAGame.GS.useHalfSizeCoords = true;
                // The finally restores the static setting even when an assert fails, so later
                // games use full-size coordinates.
                try
                {
                    // In half-size coordinates 50 becomes x 100, and the omitted y keeps the
                    // guard's current Y.
                    guard.ChangeRoom(town, 50);
                    Assert.Equal(new Vector2(100, at.Y), guard.Position);
                    // NoIntValue for x keeps X at 100, and 60 becomes y 120.
                    guard.ChangeRoom(town, GObject.NoIntValue, 60);
                    Assert.Equal(new Vector2(100, 120), guard.Position);
                }
                finally
                {
                    XNAGame.GS.useHalfSizeCoords = false;
                }
            });
        }

        private static void ClickButton(IButton button, string script)
        {
            // Runs the global room's named handler as a left click on that button, without any hit
            // testing of the cursor.
            Game1.GR.csScript.RunExternalClickMethod(Game1.GLOBAL_ROOM, script, (GUIControlButton)button, MouseButton.eMouseLeft);
        }

        [Fact]
        public void ThePauseButtonOpensTheMenuWhichPausesUntilCancelled()
        {
            GameRunner.PlayInTown(game =>
            {
                AutoRoom_GLOBAL global = GameRunner.Scripts.room_GLOBAL;
                ClickButton(global.ButtonPause, "ButtonPause_OnClick");
                // The menu shows as soon as the handler runs, but the paused state is seen only
                // after frames are stepped.
                Assert.True(global.gMenu.Visible);
                GameRunner.Step(game, () => Game1.GR.IsGamePaused() == 1);

                ClickButton(global.btnCancel, "btnCancel_OnClick");
                Assert.False(global.gMenu.Visible);
                GameRunner.Step(game, () => Game1.GR.IsGamePaused() == 0);
            });
        }

        [Fact]
        public void TheDisplayButtonsChangeTheSettingAndTheLabelThatShowsIt()
        {
            GameRunner.PlayInTown(game =>
            {
                AutoRoom_GLOBAL global = GameRunner.Scripts.room_GLOBAL;
                DisplayStyle style = XNAGame.GS.DisplayStyle;
                ClickButton(global.btnDisplayMode, "btnDisplayMode_OnClick");
                Assert.NotEqual(style, XNAGame.GS.DisplayStyle);
                Assert.Equal(XNAGame.GS.DisplayStyle.ToString(), global.lblDisplayMode.Text);

                bool fullScreen = XNAGame.GS.FullScreen;
                ClickButton(global.btnToggleFullScreen, "btnToggleFullScreen_OnClick");
                Assert.NotEqual(fullScreen, XNAGame.GS.FullScreen);
                // fullScreen holds the value from before the toggle, so a game that was full
                // screen now has the label Windowed.
                Assert.Equal(fullScreen ? "Windowed" : "Full screen", global.lblFullScreen.Text);
            });
        }

        [Fact]
        public void TheNewGameButtonStartsAgainAtTheTitle()
        {
            GameRunner.PlayInTown(game =>
            {
                Game1 played = Game1.GR;
                ClickButton(GameRunner.Scripts.room_GLOBAL.btnNewGame, "btnNewGame_OnClick");
                // A new game brings a new Game1 instance, so the step also waits for GR to change.
                GameRunner.Step(game, () => Game1.GR != played && GameRunner.InRoom("Intro"));
                Assert.Equal("Intro", Game1.PLAYER.inRoom);
            });
        }

        [Fact]
        public void SavingThenRestoringBringsBackTheSavedGame()
        {
            GameRunner.PlayInTown(game =>
            {
                ClickButton(GameRunner.Scripts.room_GLOBAL.btnSave, "btnSave_OnClick");
                // Saving is checked through the description stored in the global room's save slot.
                Assert.Equal("Saved game", Game1.GR.AGSGame.GetSaveSlotDescription(Room_GLOBAL.SaveSlot));

                // Picking up the salt after saving makes the game differ from the save, so the
                // restore can be seen to undo it.
                GameRunner.Click(Town("oSalt"), CursorMode.eModeInteract);
                GameRunner.Step(game, () => Game1.GR.csScript.ScriptCount == 0);
                Game1 played = Game1.GR;
                ClickButton(GameRunner.Scripts.room_GLOBAL.btnLoad, "btnLoad_OnClick");
                GameRunner.Step(game, () => Game1.GR != played && GameRunner.InRoom("Town"));
                Assert.True(Town("oSalt").Visible);
                Assert.DoesNotContain("iSalt", Game1.PLAYER.inventory);

            });
            // A second game uses Continue on the title to reach Town. It relies on the save above,
            // kept in the data folder that GameRunner sets once per run.
            GameRunner.Play(game =>
            {
                GameRunner.Click(Game1.GC.GETObjChar("Intro", "oContinue"), CursorMode.eModeInteract);
                GameRunner.Step(game, () => GameRunner.InRoom("Town"));
            });
        }
    }
}
