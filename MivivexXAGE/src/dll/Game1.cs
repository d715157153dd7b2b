/*
 * Runs one playable screen of an adventure game: the intro, menu, tutorial, main game or credits.
 * It loads the game content from a data file or a save, builds static views of the global and
 * current rooms, and fits the logical screen to the window. Each frame it reads input, moves the
 * cursor, updates GUIs, processes clicks, ticks scripts and updates objects, then draws to a
 * render target that is scaled onto the back buffer. Most state lives in static fields such as GC,
 * PLAYER, CURRENT_ROOM and ALL_IN_ROOM, which every new instance takes over through GR = this.
 * Calls from script threads are queued with FireFromMainThread and drained inside Update. A room
 * change fades out, waits for the fade to end in UglySilverlightUIThreadHacks, then loads the new
 * room in ChangeRoom2.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Mivivex.XAGE.Global;

namespace Mivivex.XAGE.dll
{
    /// <summary>
    /// A screen that is also the engine object scripts call through Global.IXAGEngine. Public
    /// members past the conversion helpers mostly forward to the static game state or report
    /// through NotImplemented. The expected call order is constructor, LoadContent (fonts, then
    /// Initialize, then SetUpInventory), then repeated HandleInput, Update and Draw.
    /// </summary>
    public class Game1 : GameScreen, Mivivex.XAGE.Global.IXAGEngine
    {
        /// <summary>
        /// Sets the static type and saved-game flags before anything reads them, then sizes the
        /// logical screen. SetupLocalScreen ends in RescaleGameToWindow, which reads the graphics
        /// device's display mode, so the device must already exist when a Game1 is constructed.
        /// </summary>
        public Game1(string gameSave, XNAGame.GCType type, bool savedgame)
        {
            SetDefaultControllingPlayerIfNull();

            // Static back-reference used by static helpers and the script-facing methods. Creating
            // another Game1 replaces it, and the other statics with it.
            GR = this;
            GCType = type;
            SavedGame = savedgame;
            allTextures = new TextureBank();
            allFonts = new FontBank();

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            LoadFileName = gameSave;

            // The 0.025-second step set here is overwritten two calls later by UpdateTimeStep,
            // which uses GS.unitOfTimeInSeconds instead.
            XNAGame.XnaGameRef.IsFixedTimeStep = true;
            XNAGame.XnaGameRef.TargetElapsedTime = TimeSpan.FromSeconds(0.025);

            // Cached unit of script time. GetDelayInSeconds and the script tick in Update both
            // multiply or count down by this value.
            UnitOfTime = XNAGame.GS.unitOfTimeInSeconds;

            UpdateTimeStep();

            SetupLocalScreen();

            // Only the main game takes the backed-up controlling player. Menus and other screens
            // take whichever player presses a button in HandleInput.
            if (GCType == XNAGame.GCType.Game)
                ControllingPlayer = XNAGame.XnaGameRef.ControllingPlayerBackup;
        }

        /// <summary>
        /// Chooses the logical resolution and scale for this screen type from the global settings,
        /// then refits it to the window. The switch has no default, so an unlisted type keeps the
        /// previous values, which are zero on a fresh instance.
        /// </summary>
        public void SetupLocalScreen()
        {
            switch (GCType)
            {
                case XNAGame.GCType.Intro:
                    localScreenWidth = XNAGame.GS.introScreenWidth;
                    localScreenHeight = XNAGame.GS.introScreenHeight;
                    localScreenScale = XNAGame.GS.introScreenScale;
                    break;
                case XNAGame.GCType.Menu:
                    localScreenWidth = XNAGame.GS.menuScreenWidth;
                    localScreenHeight = XNAGame.GS.menuScreenHeight;
                    localScreenScale = XNAGame.GS.menuScreenScale;
                    break;
                case XNAGame.GCType.Tutorial:
                    localScreenWidth = XNAGame.GS.tutorialScreenWidth;
                    localScreenHeight = XNAGame.GS.tutorialScreenHeight;
                    localScreenScale = XNAGame.GS.tutorialScreenScale;
                    break;
                case XNAGame.GCType.Game:
                    localScreenWidth = XNAGame.GS.gameScreenWidth;
                    localScreenHeight = XNAGame.GS.gameScreenHeight;
                    localScreenScale = XNAGame.GS.gameScreenScale;
                    break;
                case XNAGame.GCType.Credits:
                    localScreenWidth = XNAGame.GS.creditsScreenWidth;
                    localScreenHeight = XNAGame.GS.creditsScreenHeight;
                    localScreenScale = XNAGame.GS.creditsScreenScale;
                    break;
            }
            // Integer half of the width, e.g. 320 gives 160 and 321 also gives 160.
            // UpdateBackgroundScrolling and SetDesiredBackgroundOffset use it as the camera's
            // target column.
            localScreenCentreX = localScreenWidth / 2;
            RescaleGameToWindow();

            // Only the main game can show GUIs. Every other type draws no GUI, and CheckBackground
            // centres its rooms against the full height.
            if (GCType != XNAGame.GCType.Game)
            {
                NoGUI = true;
            }

            // Joystick cursor speed factor relative to a 320-pixel-wide game, e.g. 640 gives 2.0,
            // so a stick push crosses the same fraction of the screen at any width.
            adjusted320scale = (float)XNAGame.GS.gameScreenWidth / 320f;
        }

        // threadable
        private void RescaleGame()
        {
            float finalScale = (XNAGame.GS.universalScale * localScreenScale);

            // The cast applies to the difference and the division by 2 is integer, e.g. a
            // 1280-wide screen at final scale 2 with a 320-wide logical screen gives (640 - 320) /
            // 2 = 160 logical pixels of border on each side.
            localScreenOffsetX = (int)((XNAGame.GS.screenWidth / finalScale) - localScreenWidth) / 2;
            localScreenOffsetY = (int)((XNAGame.GS.screenHeight / finalScale) - localScreenHeight) / 2;

            localScreenScaleX = (float)XNAGame.GS.screenWidth / (float)XNAGame.GS.gameScreenWidth;
            localScreenScaleY = (float)XNAGame.GS.screenHeight / (float)XNAGame.GS.gameScreenHeight;

            // Drawing straight to the back buffer is only chosen when nothing needs scaling or
            // offsetting. Every other case draws to renderTarget first and scales it in Draw.
            if (finalScale == 1f && XNAGame.GS.screenWidth == XNAGame.GS.gameScreenWidth && XNAGame.GS.screenHeight == XNAGame.GS.gameScreenHeight)
                useRenderTarget = false;
            else
                useRenderTarget = true;
        }

        public Global.DisplayStyle GetDisplayStyle()
        {
            return XNAGame.GS.DisplayStyle;
        }

        /// <summary>
        /// Only records the style. It takes effect on the next RescaleGameToWindow, e.g. through
        /// ApplyGraphicalChanges.
        /// </summary>
        public void SetDisplayStyle(Global.DisplayStyle displayStyle)
        {
            XNAGame.GS.DisplayStyle = displayStyle;
        }

        public bool GetFullScreen()
        {
            return XNAGame.GS.FullScreen;
        }

        /// <summary>
        /// Entering full screen remembers the current windowed back-buffer size, and leaving
        /// restores it to the preferred size. Nothing is applied to the device here;
        /// RescaleGameToWindow does that.
        /// </summary>
        public void SetFullScreen(bool fullScreen)
        {
            if (false == fullScreen)
            {
                XNAGame.graphics.PreferredBackBufferWidth = windowWidthBeforeFullScreen;
                XNAGame.graphics.PreferredBackBufferHeight = windowHeightBeforeFullScreen;
            }
            else
            {
                windowWidthBeforeFullScreen = XNAGame.graphics.PreferredBackBufferWidth;
                windowHeightBeforeFullScreen = XNAGame.graphics.PreferredBackBufferHeight;
            }

            XNAGame.GS.FullScreen = fullScreen;
        }

        public void ApplyGraphicalChanges()
        {
            RescaleGameToWindow();
        }

        /// <summary>
        /// Called from script threads as well as from Update. Off the main thread it queues itself
        /// with callInTask false, so CallQueuedMethodsInMainThread runs it directly instead of
        /// through a script task.
        /// </summary>
        public void ToggleFullScreen()
        {
            if (!TaskScriptEngine.IsMainThread())
            {
                FireFromMainThread(new InternalMethodCall("TOGGLEFULLSCREEN", ToggleFullScreen), null, false);
                return;
            }

            SetFullScreen(!XNAGame.GS.FullScreen);
            RescaleGameToWindow();
        }

        // threadable
        private void RescaleGameToWindow()
        {
            if (!TaskScriptEngine.IsMainThread())
            {
                FireFromMainThread(new InternalMethodCall("RescaleGameToWindow", RescaleGameToWindow), null, false);
                return;
            }

            // Size-change notifications are muted while this runs, so the device change made below
            // does not re-enter through Window_ClientSizeChanged. They are turned back on at the
            // end.
            UnhookClientSizeChanged();

            GameWindow window = XNAGame.XnaGameRef.Window;
            // The starting point is the display mode's size in both modes. Only a switch from full
            // screen back to windowed restores the remembered window size below.
            XNAGame.graphics.PreferredBackBufferWidth = XNAGame.graphics.GraphicsDevice.DisplayMode.Width;
            XNAGame.graphics.PreferredBackBufferHeight = XNAGame.graphics.GraphicsDevice.DisplayMode.Height;
            XNAGame.graphics.IsFullScreen = XNAGame.GS.FullScreen;

            // True only on the first call after leaving full screen: the last applied state was
            // full screen and the requested one is not.
            if (lastSetFullScreen != null && lastSetFullScreen == true && XNAGame.graphics.IsFullScreen == false)
            {
                XNAGame.graphics.PreferredBackBufferWidth = windowWidthBeforeFullScreen;
                XNAGame.graphics.PreferredBackBufferHeight = windowHeightBeforeFullScreen;
            }

            // Compares the window's current client size, not the preferred size, against the
            // game's logical size. A window smaller than the game forces at least the game size.
            if (window.ClientBounds.Width < XNAGame.GS.gameScreenWidth)
                XNAGame.graphics.PreferredBackBufferWidth = XNAGame.GS.gameScreenWidth;

            if (window.ClientBounds.Height < XNAGame.GS.gameScreenHeight)
                XNAGame.graphics.PreferredBackBufferHeight = XNAGame.GS.gameScreenHeight;

            // The device is reset only when size or mode differs from what was last applied.
            // lastSetFullScreen starts null, so the first call always applies.
            if (XNAGame.graphics.PreferredBackBufferWidth != lastSetWidth || XNAGame.graphics.PreferredBackBufferHeight != lastSetHeight || lastSetFullScreen == null || (lastSetFullScreen != null && lastSetFullScreen != XNAGame.graphics.IsFullScreen))
            {
                XNAGame.XnaGameRef.ApplyGraphicalChanges();
            }
            lastSetWidth = XNAGame.graphics.PreferredBackBufferWidth;
            lastSetHeight = XNAGame.graphics.PreferredBackBufferHeight;
            lastSetFullScreen = XNAGame.graphics.IsFullScreen;

            int screenWidth = XNAGame.graphics.PreferredBackBufferWidth;
            int screenHeight = XNAGame.graphics.PreferredBackBufferHeight;

            float newScale = (XNAGame.GS.universalScale * localScreenScale);

            Global.DisplayStyle displayStyle = XNAGame.GS.DisplayStyle;

            double scaleX = 1;
            double scaleY = 1;
            // PixelPerfect uses whole-number factors, e.g. 1920x1080 over 320x200 gives 6 and 5.4
            // truncated to 5. MaintainAspectRatio keeps the fractions, 6 and 5.4. StretchToFit
            // keeps both axes separately and leaves universalScale untouched.
            if (displayStyle == Global.DisplayStyle.PixelPerfect)
            {
                scaleX = Math.Truncate(((float)screenWidth / (float)XNAGame.GS.gameScreenWidth));
                scaleY = Math.Truncate(((float)screenHeight / (float)XNAGame.GS.gameScreenHeight));
            }

            if (displayStyle == Global.DisplayStyle.MaintainAspectRatio)
            {
                scaleX = (float)screenWidth / (float)XNAGame.GS.gameScreenWidth;
                scaleY = (float)screenHeight / (float)XNAGame.GS.gameScreenHeight;
            }

            if (displayStyle == Global.DisplayStyle.StretchToFit)
            {
                scaleX = (float)screenWidth / (float)XNAGame.GS.gameScreenWidth;
                scaleY = (float)screenHeight / (float)XNAGame.GS.gameScreenHeight;
            }

            // The smaller axis factor wins so the whole game fits, with 1 as the floor. Continuing
            // the example, PixelPerfect uses 5 and MaintainAspectRatio uses 5.4.
            if (displayStyle == Global.DisplayStyle.MaintainAspectRatio || displayStyle == Global.DisplayStyle.PixelPerfect)
            {
                float setScale = (float)scaleY;
                if (scaleX < setScale)
                    setScale = (float)scaleX;

                if (setScale < 1)
                    setScale = 1f;

                newScale = setScale;
                // Stored divided by localScreenScale so that universalScale * localScreenScale
                // equals the chosen factor, the product Draw and the input code use.
                XNAGame.GS.universalScale = (newScale / localScreenScale);
            }

            if (displayStyle == Global.DisplayStyle.StretchToFit)
            {
                localScreenOffsetX = 0;
                localScreenOffsetY = 0;
            } else
            {
                // Centres the logical screen in window pixels divided by the scale, e.g. 1920 / 5
                // = 384 gives (384 - 320) / 2 = 32, and 1080 / 5 = 216 gives (216 - 200) / 2 = 8.
                localScreenOffsetX = (int)((screenWidth / newScale) - localScreenWidth) / 2;
                localScreenOffsetY = (int)((screenHeight / newScale) - localScreenHeight) / 2;
            }

            // Per-axis back-buffer to game ratios. StretchToFit input mapping and Draw use them
            // whatever the style.
            localScreenScaleX = (float)screenWidth / (float)XNAGame.GS.gameScreenWidth;
            localScreenScaleY = (float)screenHeight / (float)XNAGame.GS.gameScreenHeight;

            if (newScale == 1f && screenWidth == XNAGame.GS.gameScreenWidth && screenHeight == XNAGame.GS.gameScreenHeight)
                useRenderTarget = false;
            else
                useRenderTarget = true;

            HookClientSizeChanged();
        }
        #region LoadObjects

        /// <summary>
        /// Every texture goes through the ZipLoader in content, so EnsureZiploaderCreated must have
        /// run first.
        /// </summary>
        internal Texture2D LoadTexture(string dir, string textureName)
        {
            return Loader.LoadTexture2D(dir, textureName, ScreenManager.GraphicsDevice, content);
        }

        /// <summary>
        /// Any load failure shows an error screen, exits this screen and returns null. The caller
        /// in SetUpObjectCharacter still caches whatever comes back under the font's name.
        /// </summary>
        private void LoadFont(ref SpriteFont font, string dir, string fontName)
        {
            try
            {
                font = Loader.LoadSpriteFont<SpriteFont>(dir + fontName, content);
            }
            catch
            {
                string msg = "Font '" + fontName + "' not found";
                ErrorMessageBoxScreen messageBox = new ErrorMessageBoxScreen(msg);
                ScreenManager.AddScreen(messageBox, ControllingPlayer);

                ExitScreen();
                font = null;
            }
        }
        #endregion

        #region CHANGE AND SET

        /// <summary>
        /// Splits the GLOBAL room's objects into the character and inventory arrays and stamps each
        /// with its room. It expects GC to contain a room tagged GLOBAL and must run before
        /// ResetRoomStatics, whose loops read both arrays.
        /// </summary>
        internal void ResetGlobalStatics()
        {
            int globalInt = GC.GetRoomIndex("GLOBAL");

            GLOBAL_ROOM = GC.Rooms[globalInt];

            List<GObject> charlist  = new List<GObject>();
            List<GObject> objlist   = new List<GObject>();
            foreach (GObject o in GC.Rooms[globalInt].Objects)
            {
                o.OriginalRoom = GC.Rooms[globalInt].id;
                if (o.isCharacter)
                    charlist.Add(o);
                else
                    objlist.Add(o);
            }

            GLOBAL_CHARACTERS   = new GObject[charlist.Count];
            charlist.CopyTo(GLOBAL_CHARACTERS);

            GLOBAL_INVENTORY    = new GObject[objlist.Count];
            objlist.CopyTo(GLOBAL_INVENTORY);
        }

        /// <summary>
        /// Rebuilds the per-room views. ALL_IN_ROOM gets the global characters standing here, or
        /// with no room set, plus every object of the room. CHARACTERS_IN_ROOM gets the same
        /// characters plus the room's characters. OBJECTS_IN_ROOM gets all global inventory plus
        /// the room's non-character objects.
        /// </summary>
        internal void ResetRoomStatics(string roomtag)
        {
            int roomint                     = GC.GetRoomIndex(roomtag);
            List<GObject> charlist          = new List<GObject>();
            List<GObject> allinroomlist     = new List<GObject>();
            List<GObject> objectinroomlist  = new List<GObject>();

            if (GLOBAL_CHARACTERS != null)
                foreach (GObject o in GLOBAL_CHARACTERS)
                {
                    // A global character with an empty inRoom counts as present in every room.
                    if (o.inRoom == roomtag || string.IsNullOrEmpty(o.inRoom))
                    {
                        charlist.Add(o);
                        allinroomlist.Add(o);
                    }
                }
            // Global inventory goes into OBJECTS_IN_ROOM, so Update updates those items and
            // GetAllInRoom finds them. It stays out of ALL_IN_ROOM, so they are not drawn or
            // hit-tested as room objects.
            if (GLOBAL_INVENTORY != null)
                foreach (GObject o in GLOBAL_INVENTORY)
                {
                    objectinroomlist.Add(o);
                }

            // An unknown tag gives a negative index. Then only the global parts are rebuilt, and
            // CURRENT_ROOM and the walkbox tables keep their previous values.
            if (roomint >= 0)
                foreach (GObject o in GC.Rooms[roomint].Objects)
                {
                    o.OriginalRoom = GC.Rooms[roomint].id;
                    if (o.isCharacter)
                        charlist.Add(o);
                    else
                        objectinroomlist.Add(o);

                    allinroomlist.Add(o);
                    // The self-assignment only has an effect through BodyAnimNum's setter. The
                    // same refresh runs again below, after SetUpObjectCharacter has given each
                    // object its textures and animation parameters.
                    o.BodyAnimNum = o.BodyAnimNum;
                }

            CHARACTERS_IN_ROOM  = new GObject[charlist.Count];
            charlist.CopyTo(CHARACTERS_IN_ROOM);

            ALL_IN_ROOM = allinroomlist;

            OBJECTS_IN_ROOM  = new GObject[objectinroomlist.Count];
            objectinroomlist.CopyTo(OBJECTS_IN_ROOM);


            if (roomint >= 0)
            {
                CURRENT_ROOM = GC.Rooms[roomint];
                WALKBOXES = CURRENT_ROOM.WalkBoxes;
                int maxWalkBoxIntID = 0;

                foreach (WalkBox w in WALKBOXES)
                {
                    if (w.IntID > maxWalkBoxIntID)
                        maxWalkBoxIntID = w.IntID;
                }
                // A table indexed directly by IntID, e.g. boxes with IDs 1 and 3 give length 4.
                // Gaps are filled with blank WalkBoxes so RegionsInRoom never yields null. A room
                // with no boxes still gets one blank entry.
                WALKBOXES_BY_INTID = new WalkBox[maxWalkBoxIntID + 1];
                foreach (WalkBox w in WALKBOXES)
                {
                    WALKBOXES_BY_INTID[w.IntID] = w;
                }

                for (int i = 0; i < WALKBOXES_BY_INTID.Length; i++)
                    if (WALKBOXES_BY_INTID[i] == null)
                        WALKBOXES_BY_INTID[i] = new WalkBox();

                maxWalkBoxIntID = 0;

                foreach (GObject o in OBJECTS_IN_ROOM)
                {
                    if (o.IntID > maxWalkBoxIntID)
                        maxWalkBoxIntID = o.IntID;
                }
                // Same indexing for room and inventory objects, reusing the variable, but gaps
                // stay null. When two objects share an IntID, the later one in OBJECTS_IN_ROOM
                // wins.
                OBJECTS_BY_INTID = new GObject[maxWalkBoxIntID + 1];
                foreach (GObject o in OBJECTS_IN_ROOM)
                {
                    OBJECTS_BY_INTID[o.IntID] = o;
                }
            }

            // SetUpObjectCharacter returns early for anything already set up, so characters
            // reached by both loops are prepared once.
            foreach (GObject o in GLOBAL_CHARACTERS)
            {
                SetUpObjectCharacter(o);
            }

            foreach (GObject o in ALL_IN_ROOM)
            {
                SetUpObjectCharacter(o);
            }
            foreach (GObject o in ALL_IN_ROOM)
            {
                o.BodyAnimNum = o.BodyAnimNum;
            }
            foreach (GObject o in GLOBAL_CHARACTERS)
            {
                o.BodyAnimNum = o.BodyAnimNum;
            }
            foreach (GObject o in GLOBAL_INVENTORY)
            {
                o.BodyAnimNum = o.BodyAnimNum;
            }
        }

        /// <summary>
        /// Takes a floor by position in the room's polygon list and sets it by ID. An index past
        /// the end leaves the floor unchanged.
        /// </summary>
        public void SetFloor(int floorNumber)
        {
            Pathfinding.Math.Polygon newPolygon = null;

            if (floorNumber < CURRENT_ROOM.WalkPolygons.Count)
                newPolygon = CURRENT_ROOM.WalkPolygons[floorNumber];

            if (newPolygon != null)
                SetupFloor(newPolygon.ID);
        }

        /// <summary>
        /// Finds the walk polygon whose ID matches case-insensitively. The loop does not stop at
        /// the first match, so the last match wins. An unknown ID or a missing room changes
        /// nothing.
        /// </summary>
        internal void SetupFloor(string walkPolyID)
        {
            if (CURRENT_ROOM == null)
                return;
            Pathfinding.Math.Polygon polygon = null;
            foreach (Pathfinding.Math.Polygon p in CURRENT_ROOM.WalkPolygons)
            {
                if (String.Compare(p.ID, walkPolyID, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    polygon = p;
                }
            }
            if (polygon == null)
                return;
            if (CURRENT_ROOM.CurrentFloor == null)
                CURRENT_ROOM.CurrentFloor = new Pathfinding.Floor();
            CURRENT_ROOM.CurrentFloor.Polygon = polygon;
            // Stores the ID as the caller spelled it, not the polygon's own casing.
            CURRENT_ROOM.CurrentFloorID = walkPolyID;
        }

        /// <summary>
        /// Compares the calling thread's Android looper with the main one.
        /// </summary>
        public static bool OnUIThread()
        {
            //for android
            if (Android.OS.Looper.MyLooper() == Android.OS.Looper.MainLooper)
                return true;
            return false;
        }

        /// <summary>
        /// Without force, a room change only raises a signal and starts a fade-out at step 15.
        /// UglySilverlightUIThreadHacks performs the change once the fade has finished. With force,
        /// it changes at once on the UI thread and otherwise leaves the signal for the next Update.
        /// </summary>
        internal void ChangeRoom1(string roomtag, bool resumingSavedGame, bool force = false)
        {
            if (!force)
            {
                changeRoomSignal = true;
                changeRoomSignalRoomTag = roomtag;
                changeRoomSignalResumingSavedGame = resumingSavedGame;
                // At step 15 the alpha falls from 255 to 0 in 17 fade calls, and the fade is
                // marked finished on the call after that.
                StartGameRoomFade(FadeDirection.FadeOut, 15);
            }
            else
            {
                changeRoomSignal = false;

                if (!OnUIThread())
                {
                    changeRoomSignal = true;
                    changeRoomSignalRoomTag = roomtag;
                    changeRoomSignalResumingSavedGame = resumingSavedGame;
                }

                if (changeRoomSignal == false)
                    ChangeRoom2(roomtag, resumingSavedGame);
            }
        }

        /// <summary>
        /// Loads the room named by roomtag and starts its fade-in. It swaps the background texture,
        /// rebuilds the room statics, sets the floor and music, and runs the entry scripts unless a
        /// saved game is being resumed. It ends with ResetIfSlow so the loading time is not
        /// replayed as game time.
        /// </summary>
        internal void ChangeRoom2(string roomtag, bool resumingSavedGame)
        {
            // StartGameRoomFade resets the alpha to 0 unless it is already 255. After a finished
            // fade-out the room therefore fades in from black.
            StartGameRoomFade(FadeDirection.FadeIn, 15);

            // The outgoing room's background is released through the texture bank before the new
            // one is looked up.
            if (CURRENT_ROOM != null)
                allTextures.DisposeOfTexture(CURRENT_ROOM.textureRef);

            Overlays.Clear();

            // Recorded before CURRENT_ROOM changes, so it holds the room being left.
            if (PLAYER != null && CURRENT_ROOM != null)
                PLAYER.previousRoomIntIndex = CURRENT_ROOM.IntIndex;

            int roomint = GC.GetRoomIndex(roomtag);

            if (roomint >= 0)
            {
                string assetName = GC.Rooms[roomint].textureRef;

                if (assetName != string.Empty && assetName != null)
                {
                    BooleanMatrix AlphaMap;
                    // The bank is tried first. A texture that is missing or already disposed is
                    // loaded from Art\Rooms and put back in the bank.
                    Background = allTextures.GetTexture(assetName, out AlphaMap);
                    if (Background == null || Background.IsDisposed)
                    {
                        Background = LoadTexture("Art\\Rooms\\", assetName);
                        allTextures.AddTexture(assetName, Background, AlphaMap);
                    }
                }

                ResetRoomStatics(roomtag);

                if (CURRENT_ROOM != null)
                {
                    _backgroundRect = new Rectangle(0, 0, CURRENT_ROOM.width, CURRENT_ROOM.height);
                    // Reapplies the room's stored floor ID, so a room re-entered later keeps the
                    // floor it was left with.
                    SetupFloor(CURRENT_ROOM.CurrentFloorID);
                }

                // has to be after initialising walkboxes and others
                if (!string.IsNullOrEmpty(CURRENT_ROOM.music))
                {
                    LoadMusic(CURRENT_ROOM.music);
                    PlayMusic(CURRENT_ROOM.music, 1f, true);
                }

                if (!resumingSavedGame && useCSharpScripts)
                {
                    // The order is fixed: OnEnter, then OnEnterFirstTime only on the first visit,
                    // then OnAfterFadeIn. alreadyEntered is set after them so the first-visit test
                    // sees the old value.
                    csScript.RunExternalRoomMethod(CURRENT_ROOM, CURRENT_ROOM.OnEnter);

                    if (!GC.Rooms[roomint].alreadyEntered)
                        csScript.RunExternalRoomMethod(CURRENT_ROOM, CURRENT_ROOM.OnEnterFirstTime);

                    // on after fade in
                    csScript.RunExternalRoomMethod(CURRENT_ROOM, CURRENT_ROOM.OnAfterFadeIn);
                }

                GC.Rooms[roomint].alreadyEntered = true;
            }

            ResetIfSlow();
        }

        /// <summary>
        /// ResetElapsedTime stops XNA from treating the time spent loading as lag to catch up.
        /// Clearing both flags makes Draw count its first frame again.
        /// </summary>
        public void ResetIfSlow()
        {
            this.ScreenManager.Game.ResetElapsedTime();
            isDrawing = false;
            hasDrawnOnce = false;
        }

        /// <summary>
        /// Looks the player up among the GLOBAL room's characters. An unknown tag gives a blank
        /// character instead, so PLAYER is never null after this, and the camera is set to follow
        /// it.
        /// </summary>
        internal void ChangePlayer(string playertag)
        {
            PLAYER = GC.GETObjCharFAST("GLOBAL", playertag);

            if (PLAYER == null)
                PLAYER = new GObject(true, Global.ObjectType.Character);

            CAMERA = PLAYER;

            // Normal conversation option text uses the player's dialogue colour. The highlighted
            // colour comes from the conversation GUI, or yellow when there is none.
            GUI_CONVERSATION_COLOUR_NORMAL = new Color((int)PLAYER.dialogueColourRed, (int)PLAYER.dialogueColourGreen, (int)PLAYER.dialogueColourBlue, (int)PLAYER.dialogueColourAlpha);

            if (GUI_CONVERSATION != null)
                GUI_CONVERSATION_COLOUR_OVER = GUI_CONVERSATION.colourAll;
            else
                GUI_CONVERSATION_COLOUR_OVER = Yellow;
        }

        /// <summary>
        /// Loads a song into GC.currentXnbSong. Nothing loads while a cutscene is being skipped, or
        /// when the ID equals GC.currentLoadedSongID. PlayMusic plays whatever this left there, so
        /// it must be called first for the same ID.
        /// </summary>
        internal void LoadMusic(string musicID)
        {
            if (GC.cutSceneSkip)
                return;
            if (GC.currentLoadedSongID == musicID)
                return;

            GC.currentXnbSong = content.Load<Song>("Content\\Audio\\Music\\" + musicID);

            if (gt != null)
                gt.ToString();
        }

        public void ChangeMusicVolume(float newMusicVolumeLevel)
        {
            GC.MasterMusicVolume = newMusicVolumeLevel;
        }

        /// <summary>
        /// Stops MediaPlayer and forgets the playing song ID. Because the ID no longer matches,
        /// the next PlayMusic restarts playback even for the same song.
        /// </summary>
        public void StopMusic()
        {
            MediaPlayer.Stop();
            GC.currentPlayingSongID = null;
        }

        /// <summary>
        /// Sets the volume and starts GC.currentXnbSong when songID differs from the playing one or
        /// nothing is playing. If the same song is already playing, only the volume changes. An
        /// empty ID or a cutscene skip returns before the volume is touched.
        /// </summary>
        public void PlayMusic(string songID, float volume, bool loop)
        {
            float globalvol = XNAGame.GS.GlobalVolume;
            float gcvol = GC.MasterMusicVolume;

            if (String.IsNullOrEmpty(songID))
                return;

            if (GC.cutSceneSkip)
                return;

            // Final volume is call volume × global volume × master music volume, as for sounds.
            MediaPlayer.Volume = volume * globalvol * gcvol;

            if (GC.currentXnbSong != null)
            {
                if (GC.currentPlayingSongID != songID || MediaPlayer.State != MediaState.Playing)
                {
                    MediaPlayer.Stop();
                    MediaPlayer.Play(GC.currentXnbSong);
                    MediaPlayer.IsRepeating = loop;
                    GC.currentPlayingSongID = songID;
                }
            }
        }

        /// <summary>
        /// Arms the shake that UpdateScreenShaking steps every 0.025 seconds. The total is length
        /// units of game time, e.g. 40 units at 0.025 seconds gives 1 second and so 40 steps. delay
        /// is the pixels moved per step and ferocity the bound on the offset. Only vertical shaking
        /// is set up here.
        /// </summary>
        public void InitShakeScreen( int delay, int ferocity, int length)
        {
            GC.isScreenShaking          = true;
            GC.screenShakeDelay         = delay;
            GC.screenShakeFerocity      = ferocity;
            GC.screenShakeLength        = length;
            GC.fScreenShakeElapsed      = 0;
            GC.fScreenShakeNextStep     = 0.025f;
            GC.fScreenShakeTotalLength  = length * XNAGame.GS.unitOfTimeInSeconds;
            GC.screenShakeDirectionVertical = true;
        }
        #endregion

        #region LOAD

        /// <summary>
        /// Runs once from LoadContent, after the fonts are loaded. It loads the game content,
        /// checks its version, wires up GUIs, scripts and the player, and enters the first room.
        /// Several failure paths show a screen, exit and return early, leaving PLAYER null, which
        /// is why LoadContent checks it.
        /// </summary>
        public void Initialize()
        {
            HookClientSizeChanged();

            // Mip bias and max level 0 on sampler 0 keep sprites at their base level.
            SamplerState samplerState = new SamplerState();
            samplerState.MipMapLevelOfDetailBias = 0.0f;
            samplerState.MaxMipLevel = 0;
            ScreenManager.GraphicsDevice.SamplerStates[0] = samplerState;

            PLAYER = null;
            CURRENT_ROOM = null;
            CAMERA = null;
            List<string> zipFilenames = new List<string>()
            {
                Loader.zipGameContentFilename,
                Loader.zipTexturesFilename,
                Loader.zipAudioFilename
            };
            // The archives are opened before any texture, font or sound load, since LoadTexture
            // and the sound methods read through the ZipLoader.
            Loader.PreloadZipFiles(zipFilenames);
            EnsureZiploaderCreated();
            omniBrush = new PrimitiveLine(ScreenManager.GraphicsDevice);
            // Sized to the logical screen, not the window. Draw scales it up when useRenderTarget
            // is set.
            renderTarget = new RenderTarget2D(ScreenManager.GraphicsDevice, localScreenWidth, localScreenHeight);

            IGameScript scripts = null;

            // A saved game supplies both the content and the script state. The scripts value is
            // injected into the new TaskScriptEngine further down.
            if (SavedGame && !String.IsNullOrEmpty(LoadFileName))
            {
                var runtype = XNAGame.ScriptDelegates.Type;
                SaveGameIO.LoadSavedGame(LoadFileName, out GC, out scripts);
                LoadStaticDataFromBinary("Game");
            }
            else
            {
                // The title folder is the file name up to its first dot, e.g. game.xml gives game.
                string titleLocation = LoadFileName.Split('.')[0];
                bool isEncrypted = true;
                isEncrypted = false;
                if (isEncrypted)
                    GC = (GameContent)Loader.LoadProtoBuf<Global.GameContent>(titleLocation, LoadFileName);
                else
                    GC = (GameContent)Loader.LoadXML<Global.GameContent>(titleLocation, LoadFileName);

                // Debug round trip: the loaded content is written out, read back with
                // XmlSerializer, and written again under a second name, so the two files show what
                // does not survive serialisation.
                if (DebugGameStateIO)
                {
                    string fileName = "GC.Init.MainGame";
                    fileName = SaveGameIO.DebugSaveGameContent(GC, fileName);

                    //
                    // TROUBLESHOOTING
                    //
                    System.Xml.Serialization.XmlSerializer reader = new System.Xml.Serialization.XmlSerializer(typeof(GameContent));
                    System.IO.FileStream file = new System.IO.FileStream(fileName, System.IO.FileMode.Open);
                    GC = null;
                    GC = (GameContent)reader.Deserialize(file);
                    file.Close();
                    SaveGameIO.DebugSaveGameContent(GC, "GC.Init.MainGame.SavedAndReloaded");
                }


                // No content could be loaded. A placeholder GameContent is built, the menu
                // transition is queued and this screen exits before any further setup.
                if (GC == null)
                {
                    GC = new GameContent(true);
                    GC.version = XNAGame.version;
                    GC.cutSceneStatus = "ENDGAME";

                    bool xageTitle = false;
                    if (XNAGame.GCType.Menu == GCType)
                        xageTitle = true;

                    this.ScreenManager.AddScreen(new TransitionScreen(XNAGame.GCType.Menu, xageTitle), ControllingPlayer);
                    ExitScreen();
                    return;
                }

                LoadStaticDataFromBinary(titleLocation);

                GC.MasterMusicVolume = 1f;
                GC.MasterSoundVolume = 1f;
            }

            GC.cameraScrollTriggerLengthFromCentreX = 0;
            GC.currentLoadedSongID = string.Empty;

            // Content must have been saved by the same engine version. An older file asks for a
            // re-save, a newer one asks for the matching executable, and either way the screen
            // exits here.
            if(XNAGame.version!=GC.version){
                string data = "Version Mismatch:\n" +
                    "  XAGE v" + XNAGame.version.ToString() + "\n" +
                    "  " + LoadFileName +" v" + GC.version.ToString();
                if (XNAGame.version > GC.version)
                {
                    data += "\n\nPlease re-save your gamecontent using v" + XNAGame.version.ToString() + " of XAGETOOL.";
                }
                else
                {
                    data+="\n\nPlease use correct XAGE executable.";
                }
                var messageBox = new ErrorMessageBoxScreen(data);
                this.ScreenManager.AddScreen(messageBox, ControllingPlayer);
                ExitScreen();
                return;
            }

            if (GC.verb == string.Empty)
                GC.verb = "Walk to";

            // SetUpGUI also picks out the cursor and the conversation GUI by ID. The cursor setup
            // below therefore needs a GUI with the ID CURSOR of type GUICursor.
            foreach (GUI gui in GC.GUIs)
            {
                SetUpGUI(gui);
            }

            _system = new XSystem(GC, XNAGame.GS, this);
            _game = new XGame(GC, XNAGame.GS, this);

            // A saved game gets its previous script state back. A new game starts the scripts
            // fresh.
            if (SavedGame)
            {
                csScript = new TaskScriptEngine(this, GC, XNAGame.ScriptDelegates.Load, XNAGame.ScriptDelegates.Type);
                csScript.InjectScriptState(scripts);
            }
            else
            {
                csScript = new TaskScriptEngine(this, GC, XNAGame.ScriptDelegates.Load, XNAGame.ScriptDelegates.Type);
                csScript.StartNew();
            }

            // Starts at the middle of the logical screen, e.g. (160, 100) for 320x200.
            CURSOR.x = localScreenWidth / 2;
            CURSOR.y = localScreenHeight / 2;

            if (CURSOR.cursorMode < 0)
                CURSOR.cursorMode = 0;

            ResetGlobalStatics();

            //Change Room
            string playerObj = string.Empty;
            string playerRoom = string.Empty;
            // The first global character flagged isPlayer becomes the player and supplies the
            // starting room. With none flagged, ChangePlayer receives an empty tag and creates a
            // blank character.
            foreach (GObject ch in GLOBAL_CHARACTERS)
            {
                if (ch.isPlayer)
                {
                    playerObj = ch.id;
                    playerRoom = ch.inRoom;
                    break;
                }
            }

            CAMERA = null;

            // A camera target stored in the content, such as one restored from a save, wins over
            // the player. ChangePlayer below still sets CAMERA to the player.
            if(CAMERA==null && !String.IsNullOrEmpty(GC.cameraObjectRef) && !String.IsNullOrEmpty(GC.cameraRoomRef))
            {
                GObject camObj = GC.GETObjCharFAST(GC.cameraRoomRef, GC.cameraObjectRef);
                if(camObj!=null)
                    SetCamera(camObj);
            }

            ChangePlayer(playerObj);

            Texture2D assetOfTexture = LoadTexture("Art\\Rooms\\", "Inventory");
            BooleanMatrix alphaMapOfTexture = null;
            if (assetOfTexture != null)
                allTextures.AddTexture("Inventory", assetOfTexture, alphaMapOfTexture);

            // Starting items are given only in a new game. A save already records the inventory.
            if (!SavedGame && PLAYER != null && GLOBAL_INVENTORY != null)
            {
                foreach (GObject item in GLOBAL_INVENTORY)
                {
                    if (item.PlayerStartsWithItem)
                        PLAYER.AddInventory(item);
                }
            }

            if (!SavedGame && GC.startScript != string.Empty && GC.startScript != null && useCSharpScripts)
            {
                csScript.RunExternalRoomMethod(GLOBAL_ROOM, GC.startScript);
            }

            // Enters the room through the forced path of ChangeRoom1. A saved game passes
            // resumingSavedGame, so ChangeRoom2 skips the room entry scripts.
            if (SavedGame && CURRENT_ROOM != null && PLAYER != null)
                ChangeRoom1(PLAYER.inRoom, SavedGame, true);
            else if (CURRENT_ROOM == null && PLAYER != null)
                ChangeRoom1(playerRoom, SavedGame, true);
            else if (CURRENT_ROOM == null)
            {
                CURRENT_ROOM        = new Room();
                CURRENT_ROOM.width  = XNAGame.GS.gameScreenWidth;
                CURRENT_ROOM.height = XNAGame.GS.gameScreenHeight;
            }

            isInit = true;
        }

        /// <summary>
        /// Refits the game after a window resize, unless RescaleGameToWindow is busy and has muted
        /// these notifications.
        /// </summary>
        void Window_ClientSizeChanged(object sender, EventArgs e)
        {
            if (captureClientSizeChanged)
                RescaleGameToWindow();
        }

        void HookClientSizeChanged()
        {
            captureClientSizeChanged = true;
        }

        void UnhookClientSizeChanged()
        {
            captureClientSizeChanged = false;
        }

        /// <summary>
        /// Stores the camera's room and ID in GC as well, so a saved game restores the same target
        /// in Initialize. A null target is ignored.
        /// </summary>
        public void SetCamera(GObject objectOfCameraFocus)
        {
            if (objectOfCameraFocus == null)
                return;
            CAMERA = objectOfCameraFocus;

            GC.cameraRoomRef = CAMERA.inRoom;
            GC.cameraObjectRef = CAMERA.id;
        }

        /// <summary>
        /// Detaches the camera from any object and converts the given corner coordinate to a
        /// screen-centre coordinate before setting the scroll target. For example, with a 320x200
        /// screen, (0, 0) Top Left becomes (160, 100), which gives a desired offset of 0. An
        /// unlisted position string is taken as the centre itself.
        /// </summary>
        public void SetCameraXY(int x, int y, string posForXY = "Top Left")
        {
            CAMERA = null;

            GC.cameraRoomRef = string.Empty;
            GC.cameraObjectRef = string.Empty;

            int screenWidthDivByHalf = localScreenWidth / 2;
            int screenHeightDivByHalf = localScreenHeight / 2;

            switch (posForXY)
            {
                case "Top Left":
                    x += screenWidthDivByHalf;
                    y += screenHeightDivByHalf;
                    break;
                case "Top Right":
                    x -= screenWidthDivByHalf;
                    y += screenHeightDivByHalf;
                    break;
                case "Bottom Left":
                    x += screenWidthDivByHalf;
                    y -= screenHeightDivByHalf;
                    break;
                case "Bottom Right":
                    x -= screenWidthDivByHalf;
                    y -= screenHeightDivByHalf;
                    break;
            }

            SetDesiredBackgroundOffsetXY(x, y);
        }

        /// <summary>
        /// Stores one camera limit in GC. An unrecognised boundary name changes nothing.
        /// </summary>
        public void SetCameraBoundary(string boundary, int limit)
        {
            switch (boundary)
            {
                case "Minimum X":
                    GC.cameraMinX = limit;
                    break;
                case "Minimum Y":
                    GC.cameraMinY = limit;
                    break;
                case "Maximum X":
                    GC.cameraMaxX = limit;
                    break;
                case "Maximum Y":
                    GC.cameraMaxY = limit;
                    break;
            }
        }

        /// <summary>
        /// Prepares an object or character for drawing exactly once; IsSetup guards repeats. It
        /// sets animation parameters, fetches the texture and dialogue font through the caches,
        /// defaults the move speed and rescales.
        /// </summary>
        private void SetUpObjectCharacter(GObject cha)
        {
            if (cha.IsSetup)
                return;

            cha.hasMoved = true;

            if (cha.isCharacter)
            {
                cha.SetBasicAnimParams();
            }
            else
            {
                cha.SetBasicAnimParams();
                // An object with a stored frame name is shown as a single-frame custom animation
                // of that frame.
                if (!String.IsNullOrEmpty(cha.currentFrameString))
                {
                    int anim = cha.GetAnimIndex(cha.currentFrameString);
                    cha.CurrentDisplay.SetCurrentViewAndAnim(null, cha.CreateSingleFrameCustomAnim(anim, false));
                    cha.UpdateStandardCustomAnimFrame(true);
                }
            }

            if (cha.textureRef != string.Empty && cha.textureRef != null)
            {
                // The bank is tried first. A miss loads from Art\Characters for characters or
                // Art\Rooms for objects, and the result is cached under textureRef.
                cha.Texture = allTextures.GetTexture(cha.textureRef, out cha.AlphaMap);
                if (cha.Texture == null)
                {
                    string xnaLocation = "Rooms";
                    if (cha.isCharacter)
                        xnaLocation = "Characters";
                    xnaLocation = "Art\\" + xnaLocation + "\\";
                    cha.Texture = LoadTexture(xnaLocation, cha.textureRef);
                    allTextures.AddTexture(cha.textureRef, cha.Texture, cha.AlphaMap);
                }
            }

            // Objects with no font use default_dialogue, so the font lookup below always has a
            // name.
            if (cha.fontRef == string.Empty || cha.fontRef == null)
            {
                cha.fontRef = "default_dialogue";
            }

            if (cha.fontRef != string.Empty && cha.fontRef != null)
            {
                cha.DialogueFont = allFonts.GetFont(cha.fontRef);
                if (cha.DialogueFont == null)
                {
                    // keep case here so it can be case sensitive for other platforms
                    LoadFont(ref cha.DialogueFont, "Art/Fonts/", cha.fontRef);
                    allFonts.AddFont(cha.fontRef, cha.DialogueFont);
                }
            }

            // Zero or negative speed falls back to the walking speed.
            if (cha.currentMoveSpeed <= 0f)
                cha.currentMoveSpeed = cha.walkSpeed;
            cha.ReScaleCharacter(false);
            cha.IsSetup = true;
        }

        /// <summary>
        /// Wires one GUI: it may become the conversation GUI or the cursor, gets its texture from
        /// the bank or Art\Menu, and shares its animation list with every control.
        /// </summary>
        private void SetUpGUI(GUI gui)
        {
            // The self-assignment only has an effect through currentFrame's setter. The same is
            // done for each control below.
            gui.currentFrame = gui.currentFrame;

            if (GC.GUIConversation == gui.id)
                GUI_CONVERSATION = gui;

            // The match ignores case. The as-cast leaves CURSOR null if that GUI is not a
            // GUICursor.
            if (gui.id.ToUpper() == "CURSOR")
                CURSOR = gui as GUICursor;

            if (gui.textureRef != string.Empty && gui.textureRef != null)
            {
                gui.Texture = allTextures.GetTexture(gui.textureRef, out gui.AlphaMap);
                if (gui.Texture == null)
                {
                    gui.Texture = LoadTexture("Art\\Menu\\", gui.textureRef);
                    allTextures.AddTexture(gui.textureRef, gui.Texture, gui.AlphaMap);
                }
            }

            foreach (GUIControl ctrl in gui.controls)
            {
                ctrl.Anims = gui.Anims;
                ctrl.currentFrame = ctrl.currentFrame;
            }
        }

        /// <summary>
        /// Rebuilds INVENTORY from the player's held IDs, in GLOBAL_INVENTORY order, and drops the
        /// active item when its ID is not held. Then it makes one page visible. An ID listed twice
        /// in the player's inventory adds the item twice.
        /// </summary>
        internal void SetUpInventory()
        {
            if (GLOBAL_INVENTORY == null)
                return;
            List<GObject> items = new List<GObject>();

            bool foundInv;
            foreach (GObject o in GLOBAL_INVENTORY)
            {
                foundInv = false;
                foreach (string id in PLAYER.inventory)
                {
                    if (o.id == id)
                        items.Add(o);
                    if (PLAYER.activeInventory != null && PLAYER.activeInventory.objectID == id)
                    {
                        foundInv = true;
                    }
                }
                
                // Depends only on whether the active item's ID is among the held IDs. After the
                // first call clears activeInventoryObj, later passes no longer call it.
                if (!foundInv && PLAYER.activeInventoryObj != null)
                    LoseActiveInventory();
            }

            INVENTORY = new GObject[items.Count];
            items.CopyTo(INVENTORY);

            // Each page step is 5 items and up to 10 are shown, e.g. inventoryPosition 1 shows
            // items 5 to 14. Every item is hidden first, then the visible page loses its room.
            int counter = PLAYER.inventoryPosition * 5;
            foreach (GObject item in INVENTORY)
            {
                item.isVisible = false;
                SetUpObjectCharacter(item);
            }

            // set only visible when in inventory window
            for (int inc = 0; inc < 10; inc++)
            {
                if (counter < INVENTORY.Length)
                {
                    INVENTORY[counter].inRoom = string.Empty;
                    INVENTORY[counter].isVisible = true;
                    counter++;
                }
            }
        }

		/// <summary>
		/// Plays a sound at call volume × global volume × master sound volume, e.g. 0.5 × 0.8 × 1 =
		/// 0.4, with no pan and no pitch change. An unknown ID is loaded once and retried, and
		/// nothing plays while a cutscene is being skipped.
		/// </summary>
		public void PlaySound(string soundID, float volume, bool loop) 
		{
		    float xageOrSilverlightVolume = volume * XNAGame.GS.GlobalVolume * GC.MasterSoundVolume;

			float pan = 0.0f;
			float pitch = 0.0f;

			int index = GC.GetSoundIndex(soundID);
		    if (index >= 0)
		    {
                if (!GC.cutSceneSkip)
                    GC.Sounds[index].PlaySound(xageOrSilverlightVolume, pan, pitch, loop);
            }
			else
			{
			    GR.LoadSound(soundID);
                index = GC.GetSoundIndex(soundID);
                if (index >= 0)
                {
                    if (!GC.cutSceneSkip)
                        GC.Sounds[index].PlaySound(xageOrSilverlightVolume, pan, pitch, loop);
                }
			}
		}

		/// <summary>
		/// Loads a sound from Audio\Sounds and adds it to GC. A sound already present, or a
		/// cutscene skip, returns at once. A load failure is swallowed, so the caller's retry
		/// simply finds nothing.
		/// </summary>
		public void LoadSound(string soundID)
        {
            int index = GC.GetSoundIndex(soundID);
            if (index >= 0)
                return;
            if (GC.cutSceneSkip)
                return;

            try
            {
                SoundEffect sound = content.Load<SoundEffect>("Audio\\Sounds\\" + soundID);
                GC.AddSound(soundID, sound);
            }
            catch
            {
            }
		}

		/// <summary>
		/// Reads the voice file from the voice archive and hands the stream to the content manager
		/// for this one Load, then clears it again. The result is null if skipping or the file is
		/// missing.
		/// </summary>
		public SoundEffect LoadVoice(string voiceID)
		{
            if (GC.cutSceneSkip)
                return null;

            Stream stream = Loader.LoadStream("Audio\\Voice\\" + voiceID + ".xnb", Loader.zipVoiceFilename);
            if (stream != null)
            {
                content.streamFromZip = stream;

                SoundEffect soundEffect = content.Load<SoundEffect>("Audio\\Voice\\" + voiceID);

                content.streamFromZip = null;

                return soundEffect;
            }
            else
            {
                return null;
            }
		}

        /// <summary>
        /// Both managers are rooted at the title's Content folder and created only once.
        /// LoadContent and Initialize both call this, whichever runs first.
        /// </summary>
        private void EnsureZiploaderCreated()
        {
            if (content == null)
            {
                normalContent   = new ContentManager(ScreenManager.Game.Services, System.IO.Path.Combine(XNAGame.TitleLocation, "Content"));
                content         = new ZipLoader(ScreenManager.Game.Services, System.IO.Path.Combine(XNAGame.TitleLocation, "Content"));
            }
        }

        /// <summary>
        /// The fonts load first because Initialize sets up objects and conversations that measure
        /// text with them. SetUpInventory needs PLAYER and INVENTORY paging. ResetElapsedTime stops
        /// the loading time from being replayed as a long first frame.
        /// </summary>
        public override void LoadContent()
        {
            SetDefaultControllingPlayerIfNull();
            EnsureZiploaderCreated();

            // Fonts load before Initialize, because setting up objects and conversations measures
            // text with them. DebugFont, VerbFont and DefaultGuiFont are required; VerbBorderFont
            // may be missing.
            DebugFont       = Loader.LoadSpriteFont<SpriteFont>("Art/Fonts/default_dialogue", content);
            DebugFont.Spacing = -1;
            VerbFont        = Loader.LoadSpriteFont<SpriteFont>("Art/Fonts/default_verb" , content);
            VerbFont.Spacing = -1;
            // The measured size is kept in VerbFontSize for other code to lay out verb text.
            VerbFontSize    = VerbFont.MeasureString("GRY");
            VerbBorderFont  = Loader.LoadSpriteFont<SpriteFont>("Art/Fonts/default_verbB", content);
            if (VerbBorderFont != null)
                VerbBorderFont.Spacing = -1;
            DefaultGuiFont  = Loader.LoadSpriteFont<SpriteFont>("Art/Fonts/" + XNAGame.GS.defaultGuiFont, content);
            DefaultGuiFont.Spacing = -1;

            // A 1x1 white texture that DrawRectangle stretches and tints to fill areas.
            Blank           = new Texture2D(this.ScreenManager.GraphicsDevice, 1, 1);
            Blank.SetData(new[] { Color.White });

            Initialize();

            // Needs PLAYER, which Initialize sets unless it gave up on the content.
            if (PLAYER != null)
                SetUpInventory();

            ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        /// <summary>
        /// Runs at the start of every Update on the main thread and carries out work deferred from
        /// other threads or waiting on a fade: a signalled room change, a pending background
        /// texture load, and a pending graphics apply.
        /// </summary>
        private void UglySilverlightUIThreadHacks()
        {
            if (changeRoomSignal)
            {
                // The change waits until the fade-out started by ChangeRoom1 has finished.
                // ChangeRoom2 then starts the fade-in, and the room statics are rebuilt once more
                // afterwards.
                if (GameRoomFade == FadeDirection.None)
                {
                    changeRoomSignal = false;
                    ChangeRoom2(changeRoomSignalRoomTag, changeRoomSignalResumingSavedGame);

                    if (CURRENT_ROOM != null)
                        ResetRoomStatics(CURRENT_ROOM.id);
                }
            }

            if (actionLoadBackgroundTexture != null)
            {
                actionLoadBackgroundTexture.Invoke();
                actionLoadBackgroundTexture = null;
            }

            // Applies pending graphics changes, then recomputes the logical screen and rescales
            // for the current type.
            if (false != applyChangesSignal)
            {
                applyChangesSignal = false;
                XNAGame.XnaGameRef.ApplyGraphicalChanges();
                SetupLocalScreen();
            }
        }

        /// <summary>
        /// Queues a call to run in the next drain. With callInTask the script engine runs it as a
        /// task, and OnFinishEvent follows when that task ends. Without it, it is called directly
        /// and OnFinishEvent runs straight after.
        /// </summary>
        public void FireFromMainThread(ExternalMethod method, OnFinishEvent onFinishEvent, bool callInTask = true)
        {
            ExternalMethodsToCallInMainThread.Add(new ExternalMethodToCall(method, onFinishEvent, callInTask));
        }

        public void FireOnFinishEventFromMainThread(OnFinishEvent onFinishEvent)
        {
            OnFinishEventsToCallInMainThread.Add(onFinishEvent);
        }

        /// <summary>
        /// Drains both queues on the main thread. Update calls it before and after the script
        /// update on every script tick. Count is read on every pass, so a method queued while
        /// draining can run in the same drain.
        /// </summary>
        public void CallQueuedMethodsInMainThread()
        {
            if (0 != ExternalMethodsToCallInMainThread.Count)
            {
                for (int x = 0; x < ExternalMethodsToCallInMainThread.Count; x++)
                {
                    ExternalMethodToCall methodToCall = ExternalMethodsToCallInMainThread[x];
                    if (true == methodToCall.CallInTask)
                    {
                        csScript.GetTaskAndCall(methodToCall.Method, false, methodToCall.OnFinishEvent);
                    }
                    else
                    {
                        methodToCall.Method.Call();
                        if (methodToCall.OnFinishEvent != null)
                            methodToCall.OnFinishEvent.Run();
                    }

                    if (ExternalMethodsToCallInMainThread.Contains(methodToCall))
                        ExternalMethodsToCallInMainThread.Remove(methodToCall);
                }
            }

            if (OnFinishEventsToCallInMainThread.Count > 0)
            {
                for (int x = 0; x < OnFinishEventsToCallInMainThread.Count; x++)
                {
                    OnFinishEventsToCallInMainThread[x].Run();
                    OnFinishEventsToCallInMainThread.RemoveAt(x);
                }

                // When finish events were present, it runs again so that calls queued by those
                // events are drained in the same frame.
                CallQueuedMethodsInMainThread();
            }
        }

        /// <summary>
        /// On the main thread it clears both queues before killing, so no queued call or finish
        /// event runs after the scripts are gone. exceptContaining and killRepeating are passed on
        /// to the script engine.
        /// </summary>
        public void KillAllScripts(string exceptContaining = null, bool killRepeating = false)
        {
            if (!TaskScriptEngine.IsMainThread())
            {
                FireFromMainThread(new InternalMethodKillScriptsCall("KILL ALL", KillAllScripts, exceptContaining, killRepeating), null, false);
                return;
            }
            OnFinishEventsToCallInMainThread.Clear();
            ExternalMethodsToCallInMainThread.Clear();
            currentConversation = null;
            currentConversationRunningStartScript = false;
            this.csScript.KillAllRunningScripts(exceptContaining, killRepeating);
        }

        /// <summary>
        /// Per-frame logic. Deferred work runs first. Then come the end-of-screen check for
        /// non-game screens, input-driven cursor, GUI and click handling, and the script and object
        /// loop, which repeats within the frame while a cutscene is being skipped.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Kept in a static so code without a GameTime argument can read the latest one.
            gt = gameTime;

            #region Silverlight UI Thread Hacks

            UglySilverlightUIThreadHacks();

            #endregion

            

            // Only the main game tells the base screen it is covered. Other types always pass
            // false, so an overlaid screen never makes them act as covered.
            if (GCType == XNAGame.GCType.Game)
                base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            else
                base.Update(gameTime, otherScreenHasFocus, false);

            

            if (GCType != XNAGame.GCType.Game)
            {
                NoGUI = true;

                // A non-game screen ends once its script clears the cutscene status. ENDGAME is
                // set so this fires once, and the menu transition is skipped when a start or main
                // menu screen is already present.
                if (GC.cutSceneStatus == "")
                {
                    GC.cutSceneStatus = "ENDGAME";
                    bool xageTitle = false;
                    if (XNAGame.GCType.Menu == GCType)
                        xageTitle = true;

                    bool showMenu = true;
                    GameScreen[] screens = ScreenManager.GetScreens();
                    foreach (GameScreen screen in screens)
                    {
                        if (screen is StartMenuScreen || screen is MainMenuScreen)
                        {
                            showMenu = false;
                        }
                    }

                    if (showMenu)
                        ScreenManager.AddScreen(new TransitionScreen(XNAGame.GCType.Menu, xageTitle), ControllingPlayer);

                    ExitScreen();
                }
            }


            if (IsActive)
            {
                UpdateBackgroundScrolling();           
                UpdateScreenShaking(gameTime);
                fpsCounter.Update(gameTime);

                // Cleared every frame. A click during a cutscene that is not a conversation sets
                // it, which lets dialogue be skipped.
                SkipTalking = false;

                if (GC.cutSceneStatus != "")
                {
                    if (INPUT_skipCutScene)
                        GC.cutSceneSkip = true;
                    if (INPUT_click && GC.cutSceneStatus != "CONVERSATION")
                        SkipTalking = true;
                }

                UpdateTimers(gameTime);



                if (INPUT_toggleFullScreen)
                    ToggleFullScreen();

                if (INPUT_cursorActive == false)
                    CurrentObjectUnderCursor = null;

                

                // The main game resumes sound paused while the screen was inactive. During any
                // cutscene only conversation options and the cursor respond. Otherwise GUIs come
                // first, and room hover and clicks follow only if no GUI claimed the click, the
                // cursor is active and the game is not paused.
                if (GCType == XNAGame.GCType.Game)
                {
                    ResumeAudioIfPaused();

                    if (GC.cutSceneStatus != "")
                    {
                        if (INPUT_skipCutScene)
                            GC.cutSceneSkip = true;

                        if (GC.cutSceneStatus == "CONVERSATION")
                        {
                            UpdateDuringConversation();
                        }
                        UpdateCursor();
                    }
                    else
                    {
                        UpdateCursor();

                        GC.highlight            = string.Empty;
                        GC.highlightID          = string.Empty;
                        GC.highlightalternative = string.Empty;

                        // overAnyGUI becomes true only when a GUI click runs a script or picks
                        // inventory. Merely hovering a GUI does not stop the room test below.
                        UpdateGUI_New();

                        if (!overAnyGUI && INPUT_cursorActive && !SoftPause)
                        {
                            if (ALL_IN_ROOM != null)
                            {
                                // PPO highlighting
                                CurrentObjectUnderCursor = GetObjectAtRoomXY(CURSOR.roomX, CURSOR.roomY, true);

                                if (CurrentObjectUnderCursor != null)
                                    UpdateHighlight(CurrentObjectUnderCursor);
                            }

                            bool cursorInPlayableBounds = false;
                            // Playable means inside the room in room coordinates: 0 to width - 1
                            // and 0 to height - 1.
                            if (CURSOR.roomX >= 0 && CURSOR.roomX < CURRENT_ROOM.width && CURSOR.roomY >= 0 && CURSOR.roomY < CURRENT_ROOM.height)
                                cursorInPlayableBounds = true;

                            if (INPUT_click && cursorInPlayableBounds != false)
                            {
                                // Scripts get the click first through on_mouse_click in the room
                                // and then the global room. Only an unhandled click gets the
                                // default walk or interaction, and the flags are reset so the same
                                // click is not used twice.
                                if (!PreProcessClick(Global.MouseButton.eMouseLeft))
                                    ProcessClick(CURSOR.roomX, CURSOR.roomY, CURSOR.cursorMode);
                                ResetInputFlags();
                            }
                            else
                                if (INPUT_altClick)
                                {
                                    if (cursorInPlayableBounds)
                                    {
                                        if (!PreProcessClick(Global.MouseButton.eMouseRight))
                                            ProcessClick(CURSOR.roomX, CURSOR.roomY, CURSOR.cursorMode);
                                        ResetInputFlags();
                                    }
                                }
                        }
                    }
                }

                #region While Loop
                // Normally one pass per frame. While cutSceneSkip stays set, the loop repeats
                // inside this Update, advancing script time by a whole unit per pass and updating
                // objects each time, which fast-forwards the cutscene. It stops when the status
                // turns CONVERSATION or empty, or the script count drops to zero.
                do
                {
                    if (GC.cutSceneSkip)
                        fScript -= XNAGame.GS.unitOfTimeInSeconds;
                    else
                        fScript -= (float)gameTime.ElapsedGameTime.TotalSeconds;

                    UpdateGameRoomFade();
                    if (GC.cutSceneSkip)
                        UpdateBackgroundScrolling();

                    // decreasing the value of fScript to 0 indicates that a new unit of time has just begun
                    if (useCSharpScripts && fScript <= 0f)
                    {
                        fScript = UnitOfTime;

                        if (csScript.ScriptCount == 0 && !SoftPause)
                        {
                            csScript.RunExternalRoomMethod(GLOBAL_ROOM, GLOBAL_ROOM.OnEveryFrame, true);
                        }

                        csScript.RunExternalRoomMethod(GLOBAL_ROOM, GLOBAL_ROOM.OnEveryFrame2, true);


                        if (csScript.ScriptCount == 0 && !SoftPause)
                        {
                            csScript.RunExternalRoomMethod(CURRENT_ROOM, CURRENT_ROOM.OnEveryFrame, true);
                        }

                        csScript.RunExternalRoomMethod(CURRENT_ROOM, CURRENT_ROOM.OnEveryFrame2, true);

                        // The queues are drained before and after the script update, so calls the
                        // scripts queue in this tick run in the same tick.
                        CallQueuedMethodsInMainThread();
                        if (0 < csScript.ScriptCount && !SoftPause)
                        {
                            csScript.UpdateAll(gameTime);
                        }
                        else if (currentConversationRunningStartScript)
                        {
                            // With no script left and a conversation start script flagged, the
                            // conversation is returned to with its options.
                            if (null != currentConversation)
                                currentConversation.Return(true);
                        }
                        CallQueuedMethodsInMainThread();
                    }

                    if (!SoftPause)
                    {
                        if (CHARACTERS_IN_ROOM != null)
                        {
                            foreach (GObject gobj in CHARACTERS_IN_ROOM)
                            {
                                gobj.Update(gameTime);
                            }
                        }

                        if (OBJECTS_IN_ROOM != null)
                        {
                            foreach (GObject gobj in OBJECTS_IN_ROOM)
                            {
                                gobj.Update(gameTime);
                            }
                        }
                    }

                    // Running scripts with no cutscene put the cursor into wait mode through
                    // CUTSCENEPLAYERACTIVE. When the scripts finish, only that status is cleared
                    // again and the skip ends. Statuses such as CONVERSATION or CUTSCENESTART are
                    // left alone.
                    if (useCSharpScripts)
                    {
                        if (csScript.ScriptCount > 0)
                        {
                            if (GC.cutSceneStatus == string.Empty)
                                ChangeCutsceneStatus("CUTSCENEPLAYERACTIVE");
                        }
                        else if (GC.cutSceneStatus == "CUTSCENEPLAYERACTIVE")
                        {
                            ChangeCutsceneStatus("");
                            GC.cutSceneSkip = false;
                        }
                    }

                    // While skipping, the scroll is forced each pass, and ScrollBackground then
                    // jumps straight to the desired offset.
                    if (GC.cutSceneSkip)
                        GC.backgroundScroll = true;

                    GR.ScrollBackground();                    
                    if (GC.cutSceneSkip)
                    {
                        // Zeroing the countdown makes each skipped pass take one shake step, and
                        // the fade transition is advanced per pass as well.
                        GC.fScreenShakeElapsed = 0;
                        UpdateScreenShaking(gameTime);
                        FadeGameUpdateTransition(gameTime, FadeGameTransitionTime, FadeGameTransitionDirection);
                    }

                    if (GC.cutSceneStatus == "CONVERSATION" || GC.cutSceneStatus == string.Empty)
                        GC.cutSceneSkip = false;
                }
                while (GC.cutSceneSkip);
                #endregion
            }
            else
            {
                // An inactive game pauses its sounds and music. Menus keep playing.
                if (GCType != XNAGame.GCType.Menu)
                    PauseSongsAndSounds();
            }
        }

        /// <summary>
        /// Sets the cutscene status and keeps the cursor and conversation GUI in step with it.
        /// Leaving CUTSCENEPLAYERACTIVE restores the cursor from wait mode, entering it sets wait
        /// mode, and any status other than CONVERSATION hides the conversation GUI. The cursor and
        /// GUIs are refreshed at once so they match within this frame.
        /// </summary>
        public void ChangeCutsceneStatus(string status)
        {
            if (GC.cutSceneStatus == "CUTSCENEPLAYERACTIVE" && status != GC.cutSceneStatus)
                CURSOR.RestoreFromWaitMode(GC);

            GC.cutSceneStatus = status;

            if (status == "")
                GC.cutSceneSkip = false;

            if (status == "CUTSCENEPLAYERACTIVE")
                CURSOR.SetToWaitMode(GC);

            if (status != "CONVERSATION")
                HideConversationGUI();

            UpdateCursor();
            UpdateGUI_New();
        }

        /// <summary>
        /// Only the first option under the cursor counts. A click on it hides the conversation GUI
        /// before DoClick runs the option, so anything the option shows appears over a hidden
        /// option list.
        /// </summary>
        private void UpdateDuringConversation()
        {
            bool overPreocupied = false;
            foreach (GUIControlButtonDialogueOption option in GUIButtonsDialogue)
            {
                option.over = false;
                option.click = false;
                if (!overPreocupied && option.checkOver(CURSOR.x, CURSOR.y))
                {
                    overPreocupied = true;
                    if (INPUT_click)
                    {
                        HideConversationGUI();
                        option.DoClick(ref GC, ref PLAYER);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the topmost selectable object at a room point. Visible, enabled objects whose
        /// box holds the point are collected. Characters count only if they stand in the current
        /// room. Boxes are half-open: x1 &lt;= x &lt; x2. Screen coordinates are converted first
        /// when asked.
        /// </summary>
        public GObject GetObjectAtRoomXY(int xPos, int yPos, bool forceGet = false, bool screenCoordinates = false)
        {
            // this is used too many times per loop - avoid
            if (!forceGet && xPos == CURSOR.roomX && yPos == CURSOR.roomY)
                return CurrentObjectUnderCursor;

            if (screenCoordinates)
                AdjustScreenToRoomCoords(ref xPos, ref yPos);

            overSelectionBox.Clear();

            // This sorts the shared ALL_IN_ROOM list in place with the reverse comparer. Draw
            // sorts it again with the default order before drawing.
            ALL_IN_ROOM.Sort(reverseOrderObjectComparer);

            foreach (GObject box in ALL_IN_ROOM)
            {
                if(box.isVisible && box.isEnabled)
                    if(!box.isCharacter || (box.isCharacter && box.inRoom == CURRENT_ROOM.id))
                        if (xPos >= box.x1 && xPos < box.x2 && yPos >= box.y1 && yPos < box.y2)
                        {
                            overSelectionBox.Add(box);
                        }
            }

            if (overSelectionBox.Count > 0)
            {
                overSelectionBox.Sort();
                bool renderOrderDone = false;
                // pick first one rendered which is the last one on the z index list
                for (int z = overSelectionBox.Count - 1; z >= 0; z--) // item was added as array position so high priority items should be at end
                {
                    if (renderOrderDone)
                        break;

                    GObject selectionTestTarget = overSelectionBox[z];
                    switch (selectionTestTarget.selectionType)
                    {
                        case "Manual Box":
                        case "Dynamic Box":
                            {
                                renderOrderDone = true;
                                return selectionTestTarget;
                            }
                        case "Per-pixel":
                            {
                                renderOrderDone = OverPixel(selectionTestTarget);
                                if (renderOrderDone)
                                    return selectionTestTarget;
                                break;
                            }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Takes the object's name and ID as the highlight, then blanks it where the current verb
        /// cannot use it. Talk to never highlights here, Give needs a selected item and a target
        /// with OnGives entries, and Use cannot target the selected item itself.
        /// </summary>
        private void UpdateHighlight(GObject box)
        {
                GC.highlight = box.name;
                GC.highlightID = box.id;
                if (GC.verb == "Talk to")
                {
                    GC.highlight = string.Empty;
                    GC.highlightID = string.Empty;
                    GC.highlightalternative = string.Empty;
                }

            // Looked up by the highlight ID after the Talk to check, so it can be empty at this
            // point.
            GObject highlightObject = GetAllInRoom(GC.highlightID);

            if (GC.verb == "Give")
            {
                if (GC.selectedObjectID == string.Empty || highlightObject.OnGives.Length == 0)
                {
                    GC.highlight = string.Empty;
                    GC.highlightID = string.Empty;
                    GC.highlightalternative = string.Empty;
                }
            } 

            if (GC.verb == "Use" && GC.selectedObjectID != string.Empty && GC.selectedObjectID == GC.highlightID)
            {
                GC.highlight = string.Empty;
                GC.highlightID = string.Empty;
                GC.highlightalternative = string.Empty;
            }
        }

        /// <summary>
        /// Moves the cursor from this frame's input and derives its room position. A controller
        /// adds a relative step, while mouse and touch set an absolute position. The result is
        /// clamped to the logical screen, and a NaN position resets to the origin.
        /// </summary>
        private void UpdateCursor()
        {
            Vector2 prePos = CURSOR.xyPos;

            if (CURSOR.id == "eModeWait")
                CURSOR.xyPos = CURSOR.DrawPosition;

            if (currentInputType == Global.UserInputType.Controller)
                CURSOR.xyPos += INPUT_cursorMovement;
            else
                CURSOR.xyPos = INPUT_cursorMovement;

            if (float.IsNaN(CURSOR.x))
                CURSOR.xyPos = new Vector2(0, 0);

            if (CURSOR.x < 0)
                CURSOR.x = 0;

            if (CURSOR.x > localScreenWidth - 1)
                CURSOR.x = localScreenWidth - 1;

            if (CURSOR.y < 0)
                CURSOR.y = 0;
            if (CURSOR.y > localScreenHeight - 1)
                CURSOR.y = localScreenHeight - 1;

            int curRoomX = CURSOR.roomX;
            
            // Room position is screen position minus the scroll offset, e.g. screen x 100 with
            // offset -200 gives room x 300.
            CURSOR.roomXY = CURSOR.xyPos;

            CURSOR.roomX -= GC.backgroundOffsetX;
            CURSOR.roomY -= GC.backgroundOffsetY;
            CURSOR.DrawPosition = CURSOR.xyPos;

            GUIControl gctrl = GC.GETGUIControlByIntID("CURSOR", CURSOR.cursorMode);
            // In the wait cursor mode the stored screen position reverts to its value before this
            // call. The room position and DrawPosition keep the new values.
            if (gctrl != null && gctrl.id == "eModeWait")
            {
                CURSOR.xyPos = prePos;
            }
        }

        /// <summary>
        /// Clears the highlight, then for each GUI works out whether it shows, pauses or unpauses
        /// for popup-modal GUIs, and hit-tests its buttons and inventory windows against the
        /// cursor.
        /// </summary>
        public void UpdateGUI_New()
        {
            GC.highlight = string.Empty;
            GC.highlightID = string.Empty;
            GC.highlightalternative = string.Empty;
            overAnyGUI = false;

            foreach (GUI gui in GC.GUIs)
            {
                if (gui.visible == false)
                {
                    gui.show = false;
                    // Hiding a POPUPMODAL GUI releases the pause that showing it caused.
                    if ( string.Compare(gui.visibleOption, "POPUPMODAL", true) == 0 && SoftPause == true)
                        UnPauseGame();
                }
                else
                {   
                    gui.show = true;
                    if (gui.visibleOption != null)
                    {
                        // MOUSEYPOS GUIs show only while the cursor is above popupYPos, e.g. with
                        // popupYPos 20 the GUI shows at y 19 and hides at y 20.
                        if (string.Compare(gui.visibleOption, "MOUSEYPOS", true) == 0)
                        {
                            if (CURSOR.y < gui.popupYPos)
                                gui.show = true;
                            else
                                gui.show = false;
                        }
                        if (string.Compare(gui.visibleOption, "POPUPMODAL", true) == 0 && !SoftPause)
                            PauseGame();
                    }

                    // Over and click flags are rebuilt from scratch each frame for every visible
                    // GUI.
                    foreach (GUIControl control in gui.controls)
                    {
                        control.click = false;
                        control.over = false;
                    }

                    if (gui.show && INPUT_cursorActive)
                    {
                        if (!ReferenceEquals(gui, CURSOR))
                            gui.checkOver(CURSOR.x, CURSOR.y);

                        bool overPopUpGUI = false;
                        foreach (GUIControl control in gui.controls)
                        {
                            GUIControlButton button = control as GUIControlButton;
                            if (button != null)
                            {
                                // After the first button under the cursor, further buttons in the
                                // same GUI are passed over.
                                if (overPopUpGUI == true)
                                    continue;
                                // Button rectangles are relative to their GUI and half-open on the
                                // right and bottom.
                                int minX = gui.x + button.x;
                                int minY = gui.y + button.y;
                                int maxX = minX + button.width;
                                int maxY = minY + button.height;

                                if (CURSOR.x >= minX && CURSOR.x < maxX && CURSOR.y >= minY && CURSOR.y < maxY)
                                {
                                    button.over = true;
                                    overPopUpGUI = true;
                                    // primary touch
                                    if (INPUT_click)
                                    {
                                        SkipTalking = false;
                                        button.click = true;
                                        if (button.clickScript != null)
                                        {
                                            Script script = GC.GETScriptFAST(button.clickScript);
                                            if (script != null)
                                            {
                                                overAnyGUI = true;
                                                if (useCSharpScripts)
                                                {
                                                    // The button's click script runs in the global
                                                    // room's context with the left button. Input flags
                                                    // are reset so the room does not also act on this
                                                    // click.
                                                    csScript.RunExternalClickMethod(GLOBAL_ROOM, button.clickScript.scriptID, button, Global.MouseButton.eMouseLeft);
                                                    ResetInputFlags();
                                                }
                                            }
                                        }
                                    }

                                    // A right click only marks the button as clicked for drawing;
                                    // no script runs.
                                    if (INPUT_altClick)
                                    {
                                        button.click = true;
                                    }
                                }
                            }
                            GUIControlInventoryWindow invWindow = control as GUIControlInventoryWindow;
                            if (invWindow != null)
                            {
                                invWindow.over = false;
                                GObject item;
                                if (invWindow.IsOver(gui, CURSOR.x, CURSOR.y, PLAYER, out item))
                                {
                                    invWindow.over = true;
                                    if (item != null)
                                    {
                                        UpdateHighlight(item);
                                        if (INPUT_click)
                                        {
                                            overAnyGUI = true;
                                            SkipTalking = false;
                                            // On an inventory click, on_mouse_click gets
                                            // eMouseLeftInv first. If it is unhandled, clicking
                                            // the active item drops it and clicking any other item
                                            // makes it active.
                                            if (!PreProcessClick(Global.MouseButton.eMouseLeftInv))
                                            {
                                                if (PLAYER.activeInventory != null && PLAYER.activeInventory.objectID.StrEquals(item.id))
                                                    LoseActiveInventory();
                                                else
                                                    SetActiveInventory(item.id);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Makes the item active and switches the cursor to the mode of the control named
        /// eModeUseinv.
        /// </summary>
        public void SetActiveInventory(string invID)
        {
            PLAYER.activeInventory = new Global.AItemObject("GLOBAL", invID);
            PLAYER.activeInventoryObj = GC.GETObjCharFAST("GLOBAL", invID);

            CURSOR.SetCursorMode(GC, CURSOR.GetControlIntIdFromStringId(GC, "eModeUseinv"));
        }

        /// <summary>
        /// Clears the active item, returns the cursor to walk mode, and sets PreWaitCursorMode to
        /// -1.
        /// </summary>
        public void LoseActiveInventory()
        {
            PLAYER.activeInventory = null;
            PLAYER.activeInventoryObj = null;

            CURSOR.SetCursorMode(GC, CURSOR.GetControlIntIdFromStringId(GC, "eModeWalkto"));
            CURSOR.PreWaitCursorMode = -1;
        }

        internal void OpenDebugger()
        {
        }

        /// <summary>
        /// Maps touches and gestures into the cursor input, in logical screen coordinates. With
        /// several touches the last one sets the position. It returns false when there is no touch
        /// and no gesture. Gestures only arrive for types enabled in TouchPanel.EnabledGestures.
        /// </summary>
        public bool HandleTouchInput()
        {
            // check normal touch input first
            TouchCollection tc = TouchPanel.GetState();
            foreach (TouchLocation tl in tc)
            {
                currentInputType = Global.UserInputType.Touch;
                if (XNAGame.GS.DisplayStyle == Global.DisplayStyle.StretchToFit)
                {
                    float adjustedScaleX = localScreenScaleX;
                    float adjustedScaleY = localScreenScaleY;

                    INPUT_cursorMovement.X = tl.Position.X / adjustedScaleX;
                    INPUT_cursorMovement.Y = tl.Position.Y / adjustedScaleY;
                }
                else
                {
                    // Outside StretchToFit the mapping matches the mouse's: divide by the scale,
                    // then remove the border. For example, a touch at x 640 with scale 5 and
                    // offset 32 gives 128 - 32 = 96.
                    float adjustedUniversalScale = XNAGame.GS.universalScale;

                    INPUT_cursorMovement.X = (tl.Position.X / adjustedUniversalScale) - localScreenOffsetX;
                    INPUT_cursorMovement.Y = (tl.Position.Y / adjustedUniversalScale) - localScreenOffsetY;
                }
            }
            if (tc.Count == 0 && !TouchPanel.IsGestureAvailable)
            {
                // After touch input ends, the cursor is deactivated and parked off-screen at -200
                // so nothing stays highlighted. Mouse or controller input leaves the cursor as it
                // is.
                if (currentInputType == Global.UserInputType.Touch)
                {
                    INPUT_cursorActive = false;
                    INPUT_cursorMovement.X = -200;
                    INPUT_cursorMovement.Y = -200;
                }
                return false;
            }

            INPUT_cursorActive = true;

            // check gesture input
            while (TouchPanel.IsGestureAvailable)
            {
                currentInputType = Global.UserInputType.Touch;
                GestureSample gsample = TouchPanel.ReadGesture();
                switch (gsample.GestureType)
                {
                    // A tap both moves the cursor and clicks. A double tap only clicks at the
                    // current position. A completed drag asks to skip the cutscene.
                    case GestureType.Tap:
                        {
                            if (XNAGame.GS.DisplayStyle == Global.DisplayStyle.StretchToFit)
                            {
                                float adjustedScaleX = localScreenScaleX;
                                float adjustedScaleY = localScreenScaleY;

                                INPUT_cursorMovement.X = gsample.Position.X / adjustedScaleX;
                                INPUT_cursorMovement.Y = gsample.Position.Y / adjustedScaleY;
                            }
                            else
                            {
                                float adjustedUniversalScale = XNAGame.GS.universalScale;

                                INPUT_cursorMovement.X = (gsample.Position.X / adjustedUniversalScale) - localScreenOffsetX;
                                INPUT_cursorMovement.Y = (gsample.Position.Y / adjustedUniversalScale) - localScreenOffsetY;
                            }
                            INPUT_click = true;
                            break;
                        }
                    case GestureType.DoubleTap:
                        {
                            INPUT_click = true;
                            break;
                        }
                    case GestureType.DragComplete:
                        INPUT_skipCutScene = true;
                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// Clears the one-frame input flags and reactivates the cursor.
        /// </summary>
        private void ResetInputFlags()
        {
            INPUT_skipCutScene = false;
            INPUT_click = false;
            INPUT_altClick = false;
            INPUT_clickHold = false;
            INPUT_cursorActive = true;
            INPUT_toggleFullScreen = false;
        }

        /// <summary>
        /// Turns raw input into the INPUT_ flags and the cursor movement Update uses. Inactive
        /// screens and an open debug form ignore input.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            if (!IsActive)
                return;

            if (DEBUG_FormOpen)
                return;

            // Non-game screens only listen for a progress press: A, Start, left mouse, Space,
            // Enter or Escape. With BreakpointLast set, progress clears the cutscene status, which
            // ends the screen in Update. Otherwise it asks to skip.
            if (GCType == XNAGame.GCType.Menu || GCType == XNAGame.GCType.Tutorial || GCType == XNAGame.GCType.Credits)
            {
                INPUT_Progress = false;
                INPUT_skipCutScene = false;

                if (input.IsNewButtonPress(Buttons.A, null, out PlayerIndex player))
                {
                    INPUT_Progress = true;
                    ControllingPlayer = player;
                }

                if (input.IsNewButtonPress(Buttons.Start, null, out player))
                {
                    INPUT_Progress = true;
                    ControllingPlayer = player;
                }

                if (input.IsNewLeftMouseClick())
                {
                    INPUT_Progress = true;
                    ControllingPlayer = player;
                }

                if (input.IsNewKeyPress(Keys.Space, null, out player))
                {
                    INPUT_Progress = true;
                    ControllingPlayer = player;
                }

                if (input.IsNewKeyPress(Keys.Enter, null, out player))
                {
                    INPUT_Progress = true;
                    ControllingPlayer = player;
                }

                if (input.IsNewKeyPress(Keys.Escape, null, out player))
                {
                    INPUT_Progress = true;
                    ControllingPlayer = player;
                }

                if (INPUT_Progress)
                {
                    if (BreakpointLast)
                    {
                        ChangeCutsceneStatus("");
                    }
                    else
                        INPUT_skipCutScene = true;
                }
                return;
            }

            // The controlling player's index selects which gamepad and mouse state entries are
            // read, so ControllingPlayer must be set by now.
            int playerIndex = (int)ControllingPlayer.Value;

            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];
            MouseState mouseState = input.CurrentMouseStates[playerIndex];

            INPUT_rawMousePos = new Vector2(mouseState.Position.X, mouseState.Position.Y);

            MouseState LastMouse = input.LastMouseStates[playerIndex];

            if (mouseState.X > 0)
                Console.Write("");

            bool IsGPConnected = gamePadState.IsConnected;

            bool GameBuild = true;
            GameBuild = false;
            bool pad_lost = !gamePadState.IsConnected && input.GamePadWasConnected[playerIndex] && GameBuild;

            #region Pause

            // When pause is pressed but the pause menu is turned off, this frame still skips the
            // joystick, mouse and touch handling in the else branch.
            if (input.IsPauseGame(ControllingPlayer) || (pad_lost && GameBuild))
            {
                if (XNAGame.GS.xageMenu_UsePause)
                {
                    ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
                    return;
                }
            }

            #endregion

            else
            {
                #region Joystick
                INPUT_cursorMovement = Vector2.Zero;

                Vector2 leftThumbStick      = gamePadState.ThumbSticks.Left;

                // Stick values past the 0.25 dead zone are rescaled to 0 to 1, made into a
                // percentage, squared and scaled down, giving a quadratic speed curve. For
                // example, full stick gives (1 - 0.25) × 1.333 × 100 = 100, then 10000 / 15 / 100
                // ≈ 6.67 pixels times adjusted320scale, while half stick gives about 0.74.
                float innerDeadZone         = 0.25f;
                float tweakMovementFactor   = 15;
                float tweakMovementSpeedFactor = 1f;

                float inverseOuterDeadZone = 1f / (1f - innerDeadZone);

                if (leftThumbStick.X > innerDeadZone || leftThumbStick.X < -innerDeadZone)
                {
                    float reScaledForInnerDeadZone;
                    reScaledForInnerDeadZone = Math.Abs(leftThumbStick.X) - innerDeadZone;
                    reScaledForInnerDeadZone *= inverseOuterDeadZone;

                    reScaledForInnerDeadZone *= 100;

                    float momentum = reScaledForInnerDeadZone;

                    momentum *= momentum;

                    momentum /= tweakMovementFactor;

                    momentum /= 100;



                    if (leftThumbStick.X < 0)
                        momentum = -momentum;

                    INPUT_cursorMovement.X += momentum * adjusted320scale * (tweakMovementSpeedFactor);

                    currentInputType = Global.UserInputType.Controller;
                }
                if (leftThumbStick.Y > innerDeadZone || leftThumbStick.Y < -innerDeadZone)
                {
                    float reScaledForInnerDeadZone;
                    reScaledForInnerDeadZone = Math.Abs(leftThumbStick.Y) - innerDeadZone;
                    reScaledForInnerDeadZone *= inverseOuterDeadZone;

                    reScaledForInnerDeadZone *= 100;

                    float momentum = reScaledForInnerDeadZone;

                    momentum *= momentum;

                    momentum /= tweakMovementFactor;

                    momentum /= 100;

                    // Stick Y is positive when pushed up, and screen Y grows downward, so the sign
                    // is flipped.
                    if (leftThumbStick.Y > 0)
                        momentum = -momentum;

                    INPUT_cursorMovement.Y += momentum * adjusted320scale * (tweakMovementSpeedFactor);

                    currentInputType = Global.UserInputType.Controller;
                }

                // A mouse position is absolute: the border is removed and the scale divided out.
                // StretchToFit uses the per-axis ratios, other styles the universal scale.
                if (currentInputType == Global.UserInputType.Mouse)
                {
                    if (XNAGame.GS.DisplayStyle == Global.DisplayStyle.StretchToFit)
                    {
                        INPUT_cursorMovement.X = ((float)mouseState.X - ((float)localScreenOffsetX * localScreenScaleX)) / localScreenScaleX;
                        INPUT_cursorMovement.Y = ((float)mouseState.Y - ((float)localScreenOffsetY * localScreenScaleY)) / localScreenScaleY;
                    }
                    else
                    {
                        INPUT_cursorMovement.X = ((float)mouseState.X - ((float)localScreenOffsetX * XNAGame.GS.universalScale)) / XNAGame.GS.universalScale;
                        INPUT_cursorMovement.Y = ((float)mouseState.Y - ((float)localScreenOffsetY * XNAGame.GS.universalScale)) / XNAGame.GS.universalScale;
                    }
                }
                #endregion

                #region Reset Input Flags

                // Reset after movement is read but before this frame's right click and touch set
                // their flags, so flags from earlier frames never carry over.
                ResetInputFlags();

                #endregion

                // The right button is the alternate click.
                INPUT_altClick = mouseState.RightButton == ButtonState.Pressed && LastMouse.RightButton == ButtonState.Released;

                HandleTouchInput();

                // A mouse that moves or clicks with no touch (the left button) drives the cursor again.
                // After the touch input, so the release of the left button, which ends its touch, hands it back.
                if (mouseState != LastMouse && mouseState.LeftButton == ButtonState.Released)
                    currentInputType = Global.UserInputType.Mouse;
            }
        }

        /// <summary>
        /// Re-aims the scroll when the camera's screen x leaves the trigger band of centre ±
        /// cameraScrollTriggerLengthFromCentreX. Initialize sets that length to 0, so any camera
        /// off centre re-aims. Then it takes one scroll step and clamps.
        /// </summary>
        internal void UpdateBackgroundScrolling()
        {
            if (CAMERA != null)
	        {
                CheckBackground();

                int backgroundScrollingMin = 0;
                int backgroundScrollingMax = 0;

                backgroundScrollingMin = localScreenCentreX - GC.cameraScrollTriggerLengthFromCentreX;
                backgroundScrollingMax = localScreenCentreX + GC.cameraScrollTriggerLengthFromCentreX;

                int playerX = (int)CAMERA.Position.X + GC.backgroundOffsetX;

                if (playerX < backgroundScrollingMin)
                    SetDesiredBackgroundOffset();
                if (playerX > backgroundScrollingMax)
                    SetDesiredBackgroundOffset();
	        }

            ScrollBackground();
            CheckBackground();
        }

        /// <summary>
        /// Desired offset puts the camera at the screen's centre column, e.g. camera x 500 with
        /// centre 160 gives -340. The clamp is applied later by CheckBackground to the actual
        /// offset.
        /// </summary>
        internal void SetDesiredBackgroundOffset()
        {
            if (CAMERA != null)
            {
                GC.backgroundDesiredOffsetX = -((int)CAMERA.Position.X - localScreenCentreX);
                CheckBackgroundDesiredOffset();
                GC.backgroundScroll = true;
            }
        }

        /// <summary>
        /// Sets only the horizontal target; y is not used. It does not raise GC.backgroundScroll,
        /// so ScrollBackground moves towards the target only once another step sets that flag.
        /// </summary>
        internal void SetDesiredBackgroundOffsetXY(int x, int y)
        {
            GC.backgroundDesiredOffsetX = -(x - localScreenWidth/2);

            CheckBackgroundDesiredOffset();
        }

        internal void CheckBackgroundDesiredOffset()
        {
        }

        /// <summary>
        /// Keeps the scroll offsets inside the room. X is clamped to the range -(room width -
        /// screen width) to 0, e.g. -320 to 0 for a 640-wide room on a 320-wide screen. A room
        /// narrower than the screen is centred with a positive offset, e.g. (320 - 200) / 2 = 60.
        /// </summary>
        internal void CheckBackground()
        {
            if (CURRENT_ROOM != null)
            {
                if (GC.backgroundOffsetX > 0)
                    GC.backgroundOffsetX = 0;
                if (GC.backgroundOffsetX < -CURRENT_ROOM.width + localScreenWidth)
                    GC.backgroundOffsetX = -CURRENT_ROOM.width + localScreenWidth;

                if (localScreenWidth == CURRENT_ROOM.width)
                    GC.backgroundOffsetX = 0;

                if (localScreenWidth > CURRENT_ROOM.width)
                    GC.backgroundOffsetX = (localScreenWidth - CURRENT_ROOM.width) / 2;

                // The expression reduces to guiYPosition: the height above the GUI bar, used only
                // to centre short rooms vertically. Without a GUI the whole height is used, e.g.
                // with guiYPosition 144, a 120-high room is offset by 12.
                int screenHeight = localScreenHeight - (localScreenHeight - XNAGame.GS.guiYPosition);
                if (NoGUI)
                    screenHeight = localScreenHeight;

                if (GC.backgroundOffsetY > 0)
                    GC.backgroundOffsetY = 0;
                if (GC.backgroundOffsetY < -CURRENT_ROOM.height + localScreenHeight)
                    GC.backgroundOffsetY = -CURRENT_ROOM.height + localScreenHeight;

                if (localScreenHeight == CURRENT_ROOM.height)
                    GC.backgroundOffsetY = 0;

                if (screenHeight > CURRENT_ROOM.height)
                    GC.backgroundOffsetY = (screenHeight - CURRENT_ROOM.height) / 2;
            }
        }

        // threadable
        public void ScrollBackground()
        {
            if (GC.backgroundScroll)
            {
                GC.backgroundScroll = false;

                if (GC.backgroundOffsetX != GC.backgroundDesiredOffsetX)
                {
                    if (GC.cutSceneSkip)
                        GC.backgroundOffsetX = GC.backgroundDesiredOffsetX;

                    // determine delta distance
                    int Delta = (GC.backgroundOffsetX) - (GC.backgroundDesiredOffsetX);

                    if (Delta < 0)
                    {
                        if (Delta < -XNAGame.GS.backgroundOffsetSpeed)
                        {
                            GC.backgroundOffsetX += XNAGame.GS.backgroundOffsetSpeed;
                        }
                        else
                        {
                            GC.backgroundOffsetX = GC.backgroundDesiredOffsetX;
                        }
                    }
                    if (Delta > 0)
                    {
                        if (Delta > XNAGame.GS.backgroundOffsetSpeed)
                        {
                            GC.backgroundOffsetX -= XNAGame.GS.backgroundOffsetSpeed;
                        }
                        else
                        {
                            GC.backgroundOffsetX = GC.backgroundDesiredOffsetX;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Counts down to the next step and, on each step, takes 0.025 seconds off the total,
        /// ending with a reset of the offsets and the interruptor callback. Vertical shake moves by
        /// screenShakeDelay per step and reverses once |offset| exceeds screenShakeFerocity. With 1
        /// and 1 the offset runs -1, -2, then back through -1, 0, 1, 2.
        /// </summary>
        internal void UpdateScreenShaking(GameTime gameTime)
        {
            float elapsedSeconds = (float)gameTime.ElapsedGameTime.TotalSeconds;
            GC.fScreenShakeElapsed -= elapsedSeconds;

            if (GC.isScreenShaking)
            {
                if (GC.fScreenShakeElapsed <= 0f)
                {
                    GC.fScreenShakeElapsed = GC.fScreenShakeNextStep;
                    GC.fScreenShakeTotalLength -= GC.fScreenShakeNextStep;
                    if (GC.fScreenShakeTotalLength <= 0f)
                    {
                        GC.isScreenShaking = false;
                        GC.screenShakeXpos = 0;
                        GC.screenShakeYpos = 0;

                        GameplayScreenInterruptorCallBack();
                    }
                    else
                    {
                        if (GC.screenShakeDirectionVertical)
                            if (GC.screenShakeYUp)
                            {
                                GC.screenShakeYpos -= GC.screenShakeDelay;
                                if (Math.Abs(GC.screenShakeYpos) > GC.screenShakeFerocity)
                                    GC.screenShakeYUp = false;
                            }
                            else
                            {
                                GC.screenShakeYpos += GC.screenShakeDelay;
                                if (Math.Abs(GC.screenShakeYpos) > GC.screenShakeFerocity)
                                    GC.screenShakeYUp = true;
                            }
                        else
                            if (GC.screenShakeXLeft)
                            {
                                GC.screenShakeXpos -= GC.screenShakeDelay;
                                if (Math.Abs(GC.screenShakeXpos) > GC.screenShakeFerocity)
                                    GC.screenShakeXLeft = false;
                            }
                            else
                            {
                                GC.screenShakeXpos += GC.screenShakeDelay;
                                if (Math.Abs(GC.screenShakeXpos) > GC.screenShakeFerocity)
                                    GC.screenShakeXLeft = true;
                            }
                    }
                }
            }

        }

        /// <summary>
        /// Draws the room, objects, dialogue, GUIs, debug layers and fades in logical pixels. The
        /// target is renderTarget when scaling is needed, and a second pass then stretches it onto
        /// the back buffer.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // The first Draw after a reset only sets hasDrawnOnce. From the second on, isDrawing
            // is set.
            if (hasDrawnOnce == false)
                hasDrawnOnce = true;
            else
                isDrawing = true;

            if (useRenderTarget)
                this.ScreenManager.GraphicsDevice.SetRenderTarget(renderTarget);

            this.ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);

            SpriteBatch spriteBatch = this.ScreenManager.SpriteBatch;

            #region FPS

            fpsCounter.NextFrame();

            #endregion 

            Matrix transformMatrix = Matrix.Identity;

            XNAGame.SpriteBatchBegin(spriteBatch);

            {
                // Scrolling also runs here, so the offsets used for drawing are the ones clamped
                // this frame.
                UpdateBackgroundScrolling();

                // The shake is added to the stored offsets, not to a copy, so the shifted values
                // stay until the next clamp or scroll step changes them.
                if (GC.isScreenShaking)
                {
                    GC.backgroundOffsetX += GC.screenShakeXpos;
                    GC.backgroundOffsetY += GC.screenShakeYpos;
                }

                // Room art
                if (Background != null && !Background.IsDisposed)
                    spriteBatch.Draw(Background, new Vector2(GC.backgroundOffsetX, GC.backgroundOffsetY), _backgroundRect, Color.White);

                Vector2 viewportPosition = new Vector2(GC.backgroundOffsetX, GC.backgroundOffsetY);
                oldDrawPos = viewportPosition;

                #region Draw Gobjects on Current Room
                // Default order for drawing. GetObjectAtRoomXY re-sorts the same list its own way.
                ALL_IN_ROOM.Sort();

                foreach (GObject gobj in ALL_IN_ROOM)
                {
                    bool DOIT = true;
                    if (gobj.currentFrameString == null)
                        DOIT = false;

                    if (gobj.isVisible == false)
                        DOIT = false;

                    if (gobj.BodyAnimNum < 0)
                        DOIT = false;

                    if (!gobj.isCharacter)
                        if (gobj.currentFrameString == "none" || String.IsNullOrEmpty(gobj.currentFrameString))
                            DOIT = false;

                    // A character listed in ALL_IN_ROOM is drawn only while its inRoom is the
                    // current room.
                    if (gobj.isCharacter && gobj.inRoom != CURRENT_ROOM.id)
                        DOIT = false;

                    if (DOIT)
                        gobj.Draw(spriteBatch, ScreenManager.GraphicsDevice, false, false);
                }

                // Dialogue is drawn after every object so speech is never covered by scenery.
                if (ALL_IN_ROOM != null)
                    foreach (GObject gobj in ALL_IN_ROOM)
                        if (gobj.Talking)
                            gobj.DrawAllDialogueLines(spriteBatch);

                #endregion

                DrawGUI_New(spriteBatch);

                #region Debug Draw on top

                if (XNAGame.DebuggingAllowed)
                    if (DEBUG_Display)
                    {
                        if (DEBUG_ShowCharacterBoxes)
                            DrawObjCharBoxes(ScreenManager.GraphicsDevice, spriteBatch, true);

                        if (DEBUG_ShowObjectBoxes)
                            DrawObjCharBoxes(ScreenManager.GraphicsDevice, spriteBatch, false);

                        if (DEBUG_ShowGuiBoxes)
                            DrawGuiBoxes(ScreenManager.GraphicsDevice, spriteBatch);

                        if (DEBUG_ShowWalkBoxes)
                            DrawWalkBoxes(ScreenManager.GraphicsDevice, spriteBatch);

                        if (DEBUG_ShowWalkToPoints)
                        {
                            if (PLAYER.DEBUG_dest != Vector2.Zero)
                                DrawRoomLine(spriteBatch, PLAYER.Position, PLAYER.DEBUG_dest, Yellow);
                            if (PLAYER.Destination != Vector2.Zero)
                                DrawRoomLine(spriteBatch, PLAYER.Position, PLAYER.Destination, Gray);

                            if (CURRENT_ROOM.CurrentFloor != null)
                            {
                                for (int p = 0; p < CURRENT_ROOM.CurrentFloor.Polygon.Polygons.Count; p++)
                                {
                                    List<Vector2> verts = CURRENT_ROOM.CurrentFloor.Polygon.Polygons[p].Vectors;
                                    for (int v = 0; v < CURRENT_ROOM.CurrentFloor.Polygon.Polygons[p].Vectors.Count; v++)
                                    {
                                        Vector2 end;
                                        Vector2 start = verts[v];

                                        if (v < CURRENT_ROOM.CurrentFloor.Polygon.Polygons[p].Vectors.Count - 1)
                                            end = verts[v + 1];
                                        else
                                            end = verts[0];

                                        DrawRoomLine(spriteBatch, start, end, Gray);
                                    }
                                }
                            }
                            if (PLAYER.Destination != Vector2.Zero)
                            {
                                if (PLAYER.WalkSteps != null)
                                    foreach (WalkStep step in PLAYER.WalkSteps)
                                    {
                                        DrawRoomLine(spriteBatch, step.StepPos, new Vector2(step.StepPos.X + 1, step.StepPos.Y), Color.White);
                                    }
                            }

                        }

                        if (DEBUG_ShowCharacterHotspots)
                        {
                            DrawHotspots(ScreenManager.GraphicsDevice, spriteBatch, true);
                        }
                        if (DEBUG_ShowObjectHotspots)
                        {
                            DrawHotspots(ScreenManager.GraphicsDevice, spriteBatch, false);
                        }

                        if (DEBUG_ShowCursorPosition)
                            spriteBatch.DrawString(DebugFont, CURSOR.roomXY.ToString() + " (" + this.currentInputType.ToString() + ") " + XNAGame.GS.universalScale + " " + GC.highlightID, new Vector2(10, 10), Color.White);

                        DrawTextWithBorderFont(spriteBatch, "FPS=" + fpsCounter.Fps + ", " + RunTime + " " + GC.cutSceneStatus + "(" + GC.cutSceneSkip + ") + [Paused=" + SoftPause + "]", new Vector2(10, 30), Color.Green, VerbFont, VerbBorderFont);

                        int y = 50;
                        foreach (string s in csScript.GetCurrentScriptsDebug())
                        {
                            DrawTextWithBorderFont(spriteBatch, s, new Vector2(10, y), Color.Green, VerbFont, VerbBorderFont);
                            y += 12;
                        }
                        if (DEBUG_ShowCameraInfo)
                            DrawCameraCentre(ScreenManager.GraphicsDevice, spriteBatch);
                    }
                if (DEBUG_DisplayGarbage)
                {
                    Vector2 DebugPos = new Vector2(10, 220);
                    Vector2 DebugPos2 = new Vector2(10 + 60, 220);
                    long totalMemory = System.GC.GetTotalMemory(false);
                    spriteBatch.DrawInt32(VerbBorderFont, (int)totalMemory, DebugPos, Color.Black);
                    spriteBatch.DrawInt32(VerbFont, (int)totalMemory, DebugPos, Yellow);

                    if (totalMemory < oldTotalMemory)
                    {
                        spriteBatch.DrawString(VerbBorderFont, "** GC Occurred? **", DebugPos2, Color.Black);
                        spriteBatch.DrawString(VerbFont, "** GC Occurred? **", DebugPos2, Yellow);
                    }

                    oldTotalMemory = totalMemory;
                }
                #endregion

                #region Cinematic
                if (IsActive)
                {
                    FadeGameUpdateTransition(gameTime, FadeGameTransitionTime, FadeGameTransitionDirection);
                }

                // Covers the frame with fadeColor at 255 minus FadeGameTransitionAlpha while a
                // fade transition is between its ends.
                if ((FadeGameTransitionPosition > 0f && FadeGameTransitionDirection < 0) ||
                    (FadeGameTransitionPosition <= 1f && FadeGameTransitionDirection > 0))
                {
                    ScreenManager.FadeBackBufferToColour(spriteBatch, fadeColor, 255 - (int)FadeGameTransitionAlpha);
                }
                #endregion

                DrawGameRoomFade(spriteBatch);

                spriteBatch.End();
            }

            #region Render
            // Outside StretchToFit the logical frame is placed at border × scale and sized at size
            // × scale. For example, 320x200 at scale 5 with offsets 32 and 8 fills (160, 40, 1600,
            // 1000) on a 1920x1080 back buffer.
            if (useRenderTarget)
            {
                this.ScreenManager.GraphicsDevice.SetRenderTarget(null);
                this.ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);
                surface = renderTarget;
                XNAGame.SpriteBatchBegin(spriteBatch);
                {
                    Rectangle viewportRectangle;
                    if (XNAGame.GS.DisplayStyle == Global.DisplayStyle.StretchToFit)
                    {
                        float scale = localScreenScaleX * localScreenScale;
                        float scaleY = localScreenScaleY * localScreenScale;
                        viewportRectangle = new Rectangle(0, 0, (int)(localScreenWidth * scale), (int)(localScreenHeight * scaleY));
                    }
                    else
                    {
                        float scale = XNAGame.GS.universalScale * localScreenScale;
                        
                        viewportRectangle = new Rectangle((int)(localScreenOffsetX * scale), (int)(localScreenOffsetY * scale), (int)(localScreenWidth * scale), (int)(localScreenHeight * scale));
                    }
                    spriteBatch.Draw(surface, viewportRectangle, Color.White);
                    spriteBatch.End();
                }
            }
            #endregion
        }

        // silverlight hack
        public void UpdateGameRoomFade()
        {
            if (GameRoomFade == FadeDirection.None)
                return;

            if (GameRoomFade == FadeDirection.FadeIn)
            {
                if (GameRoomAlpha < byte.MaxValue)
                {
                    GameRoomAlpha = (byte)ExtensionMethods.EnforceIntBoundaries(GameRoomAlpha + GameFadeSpeed, byte.MinValue, byte.MaxValue);
                }
                else
                {
                    FinishGameRoomFade();
                }
            }
            if (GameRoomFade == FadeDirection.FadeOut)
            {
                if (GameRoomAlpha > byte.MinValue)
                {
                    GameRoomAlpha = (byte)ExtensionMethods.EnforceIntBoundaries(GameRoomAlpha - GameFadeSpeed, byte.MinValue, byte.MaxValue);
                }
                else
                {
                    FinishGameRoomFade();
                }
            }
        }

        /// <summary>
        /// GameRoomAlpha 255 means the room is fully visible. Lower values lay black over it at 255
        /// minus the alpha, so 0 is fully black.
        /// </summary>
        public void DrawGameRoomFade(SpriteBatch spriteBatch)
        {
            if (GameRoomAlpha < byte.MaxValue)
            {
                this.ScreenManager.FadeBackBufferToBlackWithSB(spriteBatch, 255 - GameRoomAlpha);
            }
        }

        /// <summary>
        /// A fade-in restarts from 0 unless the room is already fully visible, in which case it
        /// ends on the next update. A fade-out starts from 255 unless the screen is already black.
        /// </summary>
        private void StartGameRoomFade(FadeDirection direction, int fadeSpeed)
        {
            this.GameRoomFade = direction;
            this.GameFadeSpeed = fadeSpeed;
            switch (direction)
            {
                case FadeDirection.None:
                    break;
                case FadeDirection.FadeIn:
                    if (GameRoomAlpha != byte.MaxValue)
                        GameRoomAlpha = 0;
                    break;
                case FadeDirection.FadeOut:
                    if (GameRoomAlpha != byte.MinValue)
                        GameRoomAlpha = byte.MaxValue;
                    break;
            }
        }

        private void FinishGameRoomFade()
        {
            this.GameRoomFade = FadeDirection.None;
        }

        /// <summary>
        /// Paints the area outside the room in four coloured bands. Then, for the main game only,
        /// it draws GUIs in comparer order, their buttons, labels and inventory windows, then
        /// overlays, the conversation options during a conversation, and the cursor.
        /// </summary>
        private void DrawGUI_New(SpriteBatch spriteBatch)
        {
            Color colorTest = Color.Black;

            if (CURRENT_ROOM != null)
            {
                // The bands cover left of the room, right of its end, above it and below it, using
                // the current scroll offsets.
                DrawRectangle(spriteBatch, new Vector2(0, 0), new Vector2(GC.backgroundOffsetX, XNAGame.GS.screenHeight), Red);
                DrawRectangle(spriteBatch, new Vector2(GC.backgroundOffsetX + CURRENT_ROOM.width, 0), new Vector2(XNAGame.GS.screenWidth, XNAGame.GS.screenHeight), Gold);
                DrawRectangle(spriteBatch, new Vector2(0, 0), new Vector2(XNAGame.GS.screenWidth, GC.backgroundOffsetY), Green);
                DrawRectangle(spriteBatch, new Vector2(0, GC.backgroundOffsetY + CURRENT_ROOM.height), new Vector2(XNAGame.GS.screenWidth, XNAGame.GS.screenHeight), Purple);
            }

            if (NoGUI)
                return;

            GC.GUIs.Sort(normalOrderGUIComparer);
            foreach (GUI gui in GC.GUIs)
            {
                if (gui.visible && gui.show && !ReferenceEquals(gui, CURSOR))
                {
                    if (gui.id == "gTitle")
                        Console.Write("");

                    Vector2 dPos = new Vector2(gui.x, gui.y);
                    // A valid current frame shifts the GUI by that frame's x and y offsets.
                    if (gui.currentFrame >= 0 && gui.currentFrame < gui.Anims.Count)
                    {
                        dPos.X = dPos.X - gui.Anims[gui.currentFrame].xoff;
                        dPos.Y = dPos.Y - gui.Anims[gui.currentFrame].yoff;
                    }

                    byte alphaBYTE          = (gui.colourAll).A;
                    // Color times a float scales all four channels, so the tint is premultiplied
                    // by the GUI's alpha, e.g. alpha 128 halves every channel. Controls use the
                    // GUI's colour with their own alpha.
                    Color alphaOBJECT       = new Color(gui.colourAll.R, gui.colourAll.G, gui.colourAll.B, (byte)255) * (alphaBYTE / 255f);

                    if (gui.Texture != null)
                        spriteBatch.Draw(gui.Texture, dPos, gui.animRect, alphaOBJECT);

                    foreach (GUIControl control in gui.controls)
                    {
                        Vector2 ePos = new Vector2(control.x, control.y);
                        ePos += new Vector2(gui.x, gui.y);

                        byte alphaBYTE2     = (control.colourAll).A;
                        Color alphaOBJECT2  = new Color(gui.colourAll.R, gui.colourAll.G, gui.colourAll.B, (byte)255) * (alphaBYTE2 / 255f);

                        GUIControlLabel label = control as GUIControlLabel;

                        if (label != null)
                            label.Draw(spriteBatch, gui);

                        GUIControlButton button = control as GUIControlButton;
                        if (button != null)
                        {
                            // Frame choice for a button: click overrides over, which overrides
                            // normal. A button with no frame of that tag is drawn as an outlined
                            // box with its text centred instead.
                            string animTag = button.normalFrame;
                            if (button.over)
                                animTag = button.overFrame;
                            if (button.click)
                                animTag = button.clickFrame;

                            int frameNum = gui.GetAnimIndex(animTag);

                            if (frameNum >= 0)
                            {
                                if (button.currentFrame != frameNum)
                                    button.currentFrame = frameNum;

                                if (gui.Texture != null)
                                {
                                    AnimFrame af = button.Anims[frameNum];
                                    ePos -= new Vector2(af.xoff, af.yoff);

                                    spriteBatch.Draw(gui.Texture, ePos, control.animRect, alphaOBJECT2);
                                }
                            }
                            else
                            {
                                Color textColour = Color.White;
                                if (button.Text != null && button.Text != string.Empty)
                                {
                                    DrawRectangleEmpty(spriteBatch, button.GetRectangle(gui), Color.White);
                                    DrawTextInBox(spriteBatch, button.Text, DefaultGuiFont, textColour, button.GetRectangle(gui));
                                }
                            }

                        }

                        GUIControlInventoryWindow invWindow = control as GUIControlInventoryWindow;
                        if (invWindow != null)
                        {
                            if (PLAYER != null)
                                DrawInventoryWindow(this.ScreenManager.GraphicsDevice, spriteBatch, PLAYER, gui, invWindow);
                        }
                    }
                }
            }

            DrawOverlays(spriteBatch);

            #region Draw GUI dialogue options
            if (GC.cutSceneStatus == "CONVERSATION")
            {
                if (GUI_CONVERSATION != null)
                {
                    if (GUI_CONVERSATION.visible && GUI_CONVERSATION.show)
                    {
                        
                        Vector2 ePos = new Vector2(GUI_CONVERSATION.x, GUI_CONVERSATION.y);
                        if (GUI_CONVERSATION.Texture != null)
                        {
                            spriteBatch.Draw(GUI_CONVERSATION.Texture, ePos, GUI_CONVERSATION.animRect, GUI_CONVERSATION.colourAll);
                        }
                    }
                }
                DrawDialogueOptionLines(spriteBatch);
            }
            #endregion

            #region Draw Cursor
            if (CURSOR != null)
            {
                DrawCursor(spriteBatch);
            }
            #endregion
        }

        protected void DrawOverlays(SpriteBatch sb)
        {
            foreach (Overlay o in Overlays)
                o.Draw(sb);
        }

        /// <summary>
        /// Lays inventory icons left to right from the window's corner, moving down a row by
        /// itemHeight once x reaches the window's right edge. It stops drawing once a row starts at
        /// or past the bottom.
        /// </summary>
        private void DrawInventoryWindow(GraphicsDevice graphics, SpriteBatch spriteBatch, GObject character, GUI parentGUI, GUIControlInventoryWindow invWindow)
        {
            if (character == null || invWindow == null)
                return;

            Vector2 dPos = new Vector2(parentGUI.x + invWindow.x, parentGUI.y + invWindow.y);
            bool fullCheck = false;

            foreach (string invRef in character.inventory)
            {
                if (!fullCheck)
                {
                    GObject item = GC.GETObjCharFAST("GLOBAL", invRef);
                    if (item != null)
                    {
                        byte alphaBYTE = (parentGUI.colourAll).A;
                        // Each icon takes its own colour with the parent GUI's alpha.
                        Color colour = new Color(item.colourRedByte, item.colourGreenByte, item.colourBlueByte, (byte)255) * (alphaBYTE / 255f);

                        item.DrawInv(spriteBatch, dPos, true, colour);

                        dPos.X = dPos.X + invWindow.itemWidth;

                        if (dPos.X >= invWindow.Right)
                        {
                            dPos.X = 0;
                            dPos.Y = dPos.Y + invWindow.itemHeight;
                            if (dPos.Y >= invWindow.Bottom)
                                fullCheck = true;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Builds the action sentence, e.g. Give X to Y or Use X with Y. With Walk to over an
        /// inventory item it shows just the item's name. It is white once a verb has been clicked
        /// and light grey while hovering, and is not drawn in a mini cutscene.
        /// </summary>
        private void DrawVerb(SpriteBatch spriteBatch)
        {
            string verbwords = string.Empty;
            if (GC.verbclick)
            {
                verbwords = GC.selectedverb + " " + GC.selectedObjectName;
                if (GC.selectedverb == "Give" && GC.selectedObjectID != string.Empty)
                    verbwords = GC.selectedverb + " " + GC.selectedObjectName + " to " + GC.selectedObjectName2;
                if (GC.selectedverb == "Use" && GC.selectedObjectID2 != string.Empty)
                    verbwords = GC.selectedverb + " " + GC.selectedObjectName + " with " + GC.selectedObjectName2;
                if (GC.selectedverb == "Walk to")
                {
                    GObject selectedInventory = GetInventory(GC.selectedObjectID);
                    if (selectedInventory != null)
                        verbwords = GC.selectedObjectName;
                }
            }
            else
            {
                verbwords = GC.verb + " " + GC.highlight;

                if (GC.verb == "Give" && GC.selectedObjectID != string.Empty)
                    verbwords = GC.verb + " " + GC.selectedObjectName + " to " + GC.highlight;
                if (GC.verb == "Use" && GC.selectedObjectID != string.Empty)
                    verbwords = GC.verb + " " + GC.selectedObjectName + " with " + GC.highlight;
                if (GC.verb == "Walk to")
                {
                    GObject highlightedInventory = GetInventory(GC.highlightID);
                    if (highlightedInventory != null)
                        verbwords = GC.highlight;
                }
            }
            if (GC.cutSceneStatus != "CUTSCENEMINI")
            {
                Vector2 pos = new Vector2(localScreenWidth / 2, XNAGame.GS.guiYPosition + 1);
                // The origin is half the text width, truncated, with zero height, so the text is
                // centred on the screen's middle column.
                Vector2 strLength = (VerbFont.MeasureString(verbwords) / 2);
                strLength.X = (int)(strLength.X);
                strLength.Y = 0;
                if (GC.verbclick)
                {
                    spriteBatch.DrawString(VerbFont, verbwords, pos, Color.White, 0, strLength, Vector2.One, SpriteEffects.None, 0f);
                }
                else
                {
                    spriteBatch.DrawString(VerbFont, verbwords, pos, LightGray, 0, strLength, Vector2.One, SpriteEffects.None, 0f);
                }
            }
            // The clicked-verb display lasts until the selection is cleared.
            if (GC.verbclick)
                if (GC.selectedObjectID == string.Empty)
                    GC.verbclick = false;
        }

        /// <summary>
        /// A point 20 pixels in from the left and 20 pixels above heightFromBottom, e.g. 150 for a
        /// 200-high screen with heightFromBottom 30.
        /// </summary>
        private Vector2 GetWp7CursorDrawPosition(int heightFromBottom)
        {
            int y = localScreenHeight - heightFromBottom - 20;
            return new Vector2(20, y);
        }

        private void DrawCursor(SpriteBatch sb)
        {
        }

        /// <summary>
        /// Draws each visible option's wrapped lines at their precomputed positions. Options use
        /// the player's colour, the conversation GUI's colour when hovered, and white when clicked.
        /// </summary>
        private void DrawDialogueOptionLines(SpriteBatch sb)
        {
            foreach (GUIControlButtonDialogueOption option in GUIButtonsDialogue)
            {
                Color colour = Gray;
                colour = GUI_CONVERSATION_COLOUR_NORMAL;
                if (option.over)
                {
                    colour = LightGray;
                    colour = GUI_CONVERSATION_COLOUR_OVER;
                }
                if (option.click)
                    colour = Microsoft.Xna.Framework.Color.White;

                int lineIndex = 0;
                foreach (string line in option.lines)
                {
                    DrawText(sb, line.Trim(), option.positions[lineIndex], Vector2.Zero, colour, VerbFont, VerbBorderFont);
                    lineIndex++;
                }
            }
        }

        /// <summary>
        /// A dedicated border font is drawn behind the text when present. Otherwise the outline is
        /// made by drawing the text eight times around its position.
        /// </summary>
        public static void DrawText(SpriteBatch sb, string text, Vector2 position, Vector2 offset, Color fontColour, SpriteFont normalFont, SpriteFont borderFont)
        {
            if (borderFont != null)
                DrawTextWithBorderFont(sb, text, position, fontColour, normalFont, borderFont);
            else
                DrawTextWithManualBorder(sb, text, normalFont, position, offset, fontColour);
        }

        public static void DrawTextWithBorderFont(SpriteBatch sb, string text, Vector2 position, Color fontColour, SpriteFont normalFont, SpriteFont borderFont)
        {
            sb.DrawString(borderFont, text, position, Color.Black);
            sb.DrawString(normalFont, text, position, fontColour);
        }

        /// <summary>
        /// Draws a filled rectangle by stretching the Blank texture, using size as the scale.
        /// </summary>
        public void DrawRectangle(SpriteBatch sb, Vector2 pos, Vector2 size, Color colour)
        {
            Rectangle source = new Rectangle(1, 1, 1, 1);

            if (!Blank.IsDisposed) // workaround bug with XNB for mono/mac - in release, this is disposed
                sb.Draw(Blank, pos, source, colour, 0, Vector2.Zero, size, SpriteEffects.None, 0f);
        }

        /// <summary>
        /// The edges go through DrawRoomLine, which adds the horizontal scroll offset, so the
        /// outline moves with the room.
        /// </summary>
        public void DrawRectangleEmpty(SpriteBatch sb, Rectangle rectangle, Color colour)
        {
            DrawRoomLine(sb, new Vector2(rectangle.Left, rectangle.Top), new Vector2(rectangle.Right, rectangle.Top), colour);
            DrawRoomLine(sb, new Vector2(rectangle.Right, rectangle.Top), new Vector2(rectangle.Right, rectangle.Bottom), colour);
            DrawRoomLine(sb, new Vector2(rectangle.Right, rectangle.Bottom), new Vector2(rectangle.Left, rectangle.Bottom), colour);
            DrawRoomLine(sb, new Vector2(rectangle.Left, rectangle.Bottom), new Vector2(rectangle.Left, rectangle.Top), colour);
        }

        /// <summary>
        /// Centres text in the rectangle. The half size is truncated to whole pixels so the text
        /// lands on pixel boundaries.
        /// </summary>
        public void DrawTextInBox(SpriteBatch spriteBatch, string text, SpriteFont textFont, Color textCol, Rectangle rectangle)
        {
            Vector2 TextPos = new Vector2(rectangle.Left, rectangle.Top);
            TextPos += new Vector2(rectangle.Width / 2, rectangle.Height / 2);

            Vector2 TextOffset = textFont.MeasureString(text);

            TextOffset = new Vector2((int)(TextOffset.X / 2), (int)(TextOffset.Y / 2));

            DrawTextWithManualBorder(spriteBatch, text, textFont, TextPos, TextOffset, textCol);
        }

        /// <summary>
        /// Black copies offset by one pixel in all eight directions, with the text's alpha, form
        /// the outline before the text itself is drawn on top. The outline colour is a shared
        /// static.
        /// </summary>
        private static void DrawTextWithManualBorder(SpriteBatch spriteBatch, string text, SpriteFont textFont, Vector2 TextPos, Vector2 TextOffset, Color textCol)
        {
            TextOutlineColour = Color.Black;
            TextOutlineColour.A = textCol.A;
            spriteBatch.DrawString(textFont, text, new Vector2(TextPos.X - 1f, TextPos.Y), TextOutlineColour, 0, (TextOffset), 1, SpriteEffects.None, 0);
            spriteBatch.DrawString(textFont, text, new Vector2(TextPos.X, TextPos.Y - 1f), TextOutlineColour, 0, (TextOffset), 1, SpriteEffects.None, 0);
            spriteBatch.DrawString(textFont, text, new Vector2(TextPos.X, TextPos.Y + 1f), TextOutlineColour, 0, (TextOffset), 1, SpriteEffects.None, 0);
            spriteBatch.DrawString(textFont, text, new Vector2(TextPos.X + 1f, TextPos.Y), TextOutlineColour, 0, (TextOffset), 1, SpriteEffects.None, 0);
            spriteBatch.DrawString(textFont, text, new Vector2(TextPos.X - 1f, TextPos.Y - 1f), TextOutlineColour, 0, (TextOffset), 1, SpriteEffects.None, 0);
            spriteBatch.DrawString(textFont, text, new Vector2(TextPos.X - 1f, TextPos.Y + 1f), TextOutlineColour, 0, (TextOffset), 1, SpriteEffects.None, 0);
            spriteBatch.DrawString(textFont, text, new Vector2(TextPos.X + 1f, TextPos.Y - 1f), TextOutlineColour, 0, (TextOffset), 1, SpriteEffects.None, 0);
            spriteBatch.DrawString(textFont, text, new Vector2(TextPos.X + 1f, TextPos.Y + 1f), TextOutlineColour, 0, (TextOffset), 1, SpriteEffects.None, 0);
            spriteBatch.DrawString(textFont, text, TextPos, textCol, 0, (TextOffset), 1, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Debug outlines around named, visible objects, or characters in the current room when
        /// showCharacter is set. Walk-to lines are added when enabled. Only the x coordinate is
        /// shifted by the scroll offset.
        /// </summary>
        private void DrawObjCharBoxes(GraphicsDevice graphics, SpriteBatch spriteBatch, bool showCharacter)
        {
            omniBrush.Colour = Color.White;
            foreach (GObject obj in ALL_IN_ROOM)
            {
                if (!String.IsNullOrEmpty(obj.name) && obj.isVisible)
                    if (!showCharacter || (showCharacter && obj.isCharacter))
                        if (showCharacter || (!showCharacter && !obj.isCharacter))
                            if (CURRENT_ROOM != null && showCharacter && obj.inRoom != CURRENT_ROOM.id) { }
                            else
                            {
                                omniBrush.AddVector(new Vector2(obj.x1 + GC.backgroundOffsetX, obj.y1));
                                omniBrush.AddVector(new Vector2(obj.x2 + GC.backgroundOffsetX, obj.y1));
                                omniBrush.AddVector(new Vector2(obj.x2 + GC.backgroundOffsetX, obj.y2));
                                omniBrush.AddVector(new Vector2(obj.x1 + GC.backgroundOffsetX, obj.y2));
                                omniBrush.AddVector(new Vector2(obj.x1 + GC.backgroundOffsetX, obj.y1));
                                omniBrush.Render(spriteBatch);
                                omniBrush.ClearVectors();

                                if (DEBUG_ShowWalkToPoints)
                                {
                                    if (obj.Position.X != 0f && obj.Position.Y != 0f)
                                        if (obj.wx != 0 && obj.wy != 0)
                                        {
                                            omniBrush.AddVector(new Vector2(obj.Position.X + GC.backgroundOffsetX, obj.Position.Y));
                                            omniBrush.AddVector(new Vector2(obj.wx + GC.backgroundOffsetX, obj.wy));

                                            omniBrush.Render(spriteBatch);
                                            omniBrush.ClearVectors();
                                        }
                                }
                            }
            }
        }

        private void DrawGuiBoxes(GraphicsDevice graphics, SpriteBatch spriteBatch)
        {
            foreach (GUI gui in GC.GUIs)
            {
                omniBrush.Colour = Color.ForestGreen;
                if (gui.show)
                {
                    omniBrush.AddVector(new Vector2(gui.Left, gui.Top));
                    omniBrush.AddVector(new Vector2(gui.Right, gui.Top));
                    omniBrush.AddVector(new Vector2(gui.Right, gui.Bottom));
                    omniBrush.AddVector(new Vector2(gui.Left, gui.Bottom));
                    omniBrush.AddVector(new Vector2(gui.Left, gui.Top));
                    omniBrush.Render(spriteBatch);
                    omniBrush.ClearVectors();
                    foreach (GUIControl control in gui.controls)
                    {
                        omniBrush.Colour = Color.LightGreen;
                        omniBrush.AddVector(new Vector2(control.Left, control.Top));
                        omniBrush.AddVector(new Vector2(control.Right, control.Top));
                        omniBrush.AddVector(new Vector2(control.Right, control.Bottom));
                        omniBrush.AddVector(new Vector2(control.Left, control.Bottom));
                        omniBrush.AddVector(new Vector2(control.Left, control.Top));
                        omniBrush.Render(spriteBatch);
                        omniBrush.ClearVectors();
                    }
                }
            }
        }

        /// <summary>
        /// Draws each visible, animated object's or character's position as a red cross with
        /// 3-pixel arms, 7 pixels across.
        /// </summary>
        private void DrawHotspots(GraphicsDevice graphics, SpriteBatch spriteBatch, bool showCharacter)
        {
            omniBrush.Colour = Red;
            foreach (GObject obj in ALL_IN_ROOM)
            {
                if (obj.BodyAnimNum >= 0 && obj.Anims.Count > 0 && obj.isVisible)
                    if (!showCharacter || (showCharacter && obj.isCharacter))
                        if (showCharacter || (!showCharacter && !obj.isCharacter))
                            if (CURRENT_ROOM != null && showCharacter && obj.inRoom != CURRENT_ROOM.id) { }
                            else
                            {
                                int armLength = 3;
                                int x = (int)obj.Position.X + GC.backgroundOffsetX;
                                int y = (int)obj.Position.Y;
                                omniBrush.AddVector(new Vector2(x - armLength, y - armLength));
                                omniBrush.AddVector(new Vector2(x + armLength, y + armLength));
                                omniBrush.Render(spriteBatch);
                                omniBrush.ClearVectors();

                                omniBrush.AddVector(new Vector2(x - armLength, y + armLength));
                                omniBrush.AddVector(new Vector2(x + armLength, y - armLength));
                                omniBrush.Render(spriteBatch);
                                omniBrush.ClearVectors();
                            }
            }
        }

        /// <summary>
        /// Outlines each walkbox as its four corners. Blue shades mark walkable and non-walkable
        /// boxes, and red marks disabled ones, which overrides either.
        /// </summary>
        private void DrawWalkBoxes(GraphicsDevice graphics, SpriteBatch spriteBatch)
        {
            foreach (WalkBox box in WALKBOXES)
            {
                if (box.isWalkable)
                    omniBrush.Colour = CornflowerBlue;
                else
                    omniBrush.Colour = SlateBlue;
                if (box.isEnabled == false)
                    omniBrush.Colour = Red;
                omniBrush.ClearVectors();
                omniBrush.AddVector(new Vector2(box.x1 + GC.backgroundOffsetX, box.y1));
                omniBrush.AddVector(new Vector2(box.x2 + GC.backgroundOffsetX, box.y2));
                omniBrush.AddVector(new Vector2(box.x3 + GC.backgroundOffsetX, box.y3));
                omniBrush.AddVector(new Vector2(box.x4 + GC.backgroundOffsetX, box.y4));
                omniBrush.AddVector(new Vector2(box.x1 + GC.backgroundOffsetX, box.y1));
                omniBrush.Render(spriteBatch);
                omniBrush.ClearVectors();
            }
        }

        /// <summary>
        /// Debug guides: the pink centre column, pink lines at the trigger band's edges, and a
        /// yellow line where the camera is heading.
        /// </summary>
        private void DrawCameraCentre(GraphicsDevice graphics, SpriteBatch spriteBatch)
        {
            int destBGOffset = GC.backgroundDesiredOffsetX;

            int camX = localScreenCentreX;

            omniBrush.Colour = DeepPink;
            omniBrush.AddVector(new Vector2(camX, -200));
            omniBrush.AddVector(new Vector2(camX, localScreenHeight));
            omniBrush.Render(spriteBatch);
            omniBrush.ClearVectors();

            omniBrush.AddVector(new Vector2(camX - GC.cameraScrollTriggerLengthFromCentreX, -200));
            omniBrush.AddVector(new Vector2(camX - GC.cameraScrollTriggerLengthFromCentreX, localScreenHeight));
            omniBrush.Render(spriteBatch);
            omniBrush.ClearVectors();

            omniBrush.AddVector(new Vector2(camX + GC.cameraScrollTriggerLengthFromCentreX, -200));
            omniBrush.AddVector(new Vector2(camX + GC.cameraScrollTriggerLengthFromCentreX, localScreenHeight));
            omniBrush.Render(spriteBatch);
            omniBrush.ClearVectors();


            int newDestBGOffset = -GC.backgroundDesiredOffsetX;
            omniBrush.Colour = Yellow;
            omniBrush.AddVector(new Vector2(newDestBGOffset + camX + GC.backgroundOffsetX, -200));
            omniBrush.AddVector(new Vector2(newDestBGOffset + camX + GC.backgroundOffsetX, localScreenHeight));
            omniBrush.Render(spriteBatch);
            omniBrush.ClearVectors();
        }

        /// <summary>
        /// Draws in room coordinates by adding the horizontal scroll offset. It uses the shared
        /// static brush, so it needs Initialize to have created omniBrush.
        /// </summary>
        internal static void DrawRoomLine(SpriteBatch spriteBatch, Vector2 p1, Vector2 p2, Color color)
        {
            omniBrush.Colour = color;
            omniBrush.AddVector(new Vector2(p1.X + GC.backgroundOffsetX, p1.Y));
            omniBrush.AddVector(new Vector2(p2.X + GC.backgroundOffsetX, p2.Y));
            omniBrush.Render(spriteBatch);
            omniBrush.ClearVectors();
        }

        internal static void DrawPolygon(Pathfinding.Graphics.DrawContext drawContext, Pathfinding.Math.Polygon poly, Color color, int thickness = 1)
        {
            drawContext.DrawPolygon(poly, color, thickness);
        }

        /// <summary>
        /// Index of the last animation frame with this tag, or -1 when none matches.
        /// </summary>
        private int GetFrameNum(GObject obj, string animTag)
        {
            int frameNum = -1;
            int index = 0;
            foreach (AnimFrame frame in obj.Anims)
            {
                if (frame.tag == animTag)
                    frameNum = index;
                index++;
            }
            return frameNum;
        }

        /// <summary>
        /// Generally used for testing things.
        /// </summary>
        private void DebugControls()
        {
            KeyboardState keyboardState = Keyboard.GetState();

            if (keyboardState.IsKeyDown(Keys.Z))
            { // catching zkeys on main thread
                System.Console.Write("Breakpoint!");
            }

            // The debug zoom keys step universalScale down, never below one step, or up, never
            // past what fits on the screen, then recompute through RescaleGame.
            if (INPUT_debugButton1)
            {
                if (PLAYER.Talking == false)
                    PLAYER.InitTalking("This is a test string.", 0f, "");
                PLAYER.Talk();
            }
            if (INPUT_debugButton3)
            {
                XNAGame.GS.universalScale = XNAGame.GS.universalScale - XNAGame.GS.universalScaleStep;
                if (XNAGame.GS.universalScale <= 0.01)
                    XNAGame.GS.universalScale = XNAGame.GS.universalScaleStep;
                RescaleGame();
            }
            if (INPUT_debugButton4)
            {
                XNAGame.GS.universalScale = XNAGame.GS.universalScale + XNAGame.GS.universalScaleStep;
                if (XNAGame.GS.screenWidth < localScreenWidth * XNAGame.GS.universalScale || XNAGame.GS.screenHeight < localScreenHeight * XNAGame.GS.universalScale)
                    XNAGame.GS.universalScale = XNAGame.GS.universalScale - XNAGame.GS.universalScaleStep;
                RescaleGame();
            }

            // The first held direction wins and returns; a direction change calls InitMove first.
            bool Continuous = false;
            if (INPUT_dLeft)
            {
                if (PLAYER.Direction != GObject.direction.Left)
                    PLAYER.InitMove(GObject.direction.Left);
                PLAYER.MoveLeft(Continuous);
                return;
            }
            if (INPUT_dDown)
            {
                if (PLAYER.Direction != GObject.direction.Down)
                    PLAYER.InitMove(GObject.direction.Down);
                PLAYER.MoveDown(Continuous);
                return;
            }
            if (INPUT_dUp)
            {
                if (PLAYER.Direction != GObject.direction.Up)
                    PLAYER.InitMove(GObject.direction.Up);
                PLAYER.MoveUp(Continuous);
                return;
            }
            if (INPUT_dRight)
            {
                if (PLAYER.Direction != GObject.direction.Right)
                    PLAYER.InitMove(GObject.direction.Right);
                PLAYER.MoveRight(Continuous);
                return;
            }
        }

        #region GET

        /// <summary>
        /// Returns the character with this ID in the current room, or the supplied fallback when
        /// none matches.
        /// </summary>
        internal static GObject GetCharacterInCurrentRoom(string who, GObject thisObject)
        {
            if (CHARACTERS_IN_ROOM != null)
                foreach (GObject obj in CHARACTERS_IN_ROOM)
                {
                    if (obj.id == who)
                        return obj;
                }
            return thisObject;
        }

        /// <summary>
        /// Search order: objects and characters shown in the room, then OBJECTS_IN_ROOM, which
        /// includes global inventory, then the held INVENTORY. The first ID match wins, and null
        /// means not found.
        /// </summary>
        internal static GObject GetAllInRoom(string who)
        {
            if (ALL_IN_ROOM != null)
                foreach (GObject obj in ALL_IN_ROOM)
                {
                    if (obj.id == who)
                        return obj;
                }
            if (OBJECTS_IN_ROOM != null)
                foreach (GObject obj in OBJECTS_IN_ROOM)
                {
                    if (obj.id == who)
                        return obj;
                }
            if (INVENTORY != null)
                foreach (GObject obj in INVENTORY)
                {
                    if (obj.id == who)
                        return obj;
                }

            return null;
        }

        /// <summary>
        /// Searches the held INVENTORY, which SetUpInventory must already have built.
        /// </summary>
        internal static GObject GetInventory(string who)
        {
            foreach (GObject item in INVENTORY)
            {
                if (item.id == who)
                    return item;
            }
            return null;
        }

        #endregion

        #region CONVERSATION

        /// <summary>
        /// Builds the option list for the conversation named in GC. The text area is the
        /// conversation GUI inset by 5 pixels on each side, e.g. a 320x60 GUI at (0, 140) gives (5,
        /// 145, 310, 50), or the whole screen when there is no conversation GUI.
        /// </summary>
        public void InitSetupConversation(int pos)
        {
            Rectangle dialogueWindow = new Rectangle();
            int borderThingyness = 5;
            if (GUI_CONVERSATION != null)
            {
                GUI_CONVERSATION.visible = true;
                GUI_CONVERSATION.show = true;
                dialogueWindow = new Rectangle(GUI_CONVERSATION.x + borderThingyness, GUI_CONVERSATION.y + borderThingyness, GUI_CONVERSATION.width - 2 * borderThingyness, GUI_CONVERSATION.height - 2 * borderThingyness);
            }
            else
                dialogueWindow = new Rectangle(0, 0, localScreenWidth, localScreenHeight);
            SetUpConversation(GC.convRoomRef, GC.convObjectRef, GC.convRef, pos, dialogueWindow);
        }

        /// <summary>
        /// Clears the cutscene status and the stored conversation references and hides the options.
        /// </summary>
        public void EndConversation()
        {
            ChangeCutsceneStatus("");
            GC.convRoomRef = string.Empty;
            GC.convObjectRef = string.Empty;
            GC.convRef = string.Empty;
            GC.cutSceneSkip = false;
            if (GC.convResumer != null)
            {
                GObject c = GC.GETObjCharIncPlayer(GC.convResumer.interruptor.roomID, GC.convResumer.interruptor.objectID, null, null);
                if (c != null)
                {
                    throw (new Exception("ALEX: Ensure csharp script advanced following end of conversation"));
                }
                GC.convResumer = null;
            }
            HideConversationGUI();
        }

        public void HideConversationGUI()
        {
            if (GUI_CONVERSATION != null)
            {
                GUI_CONVERSATION.visible = false;
                GUI_CONVERSATION.show = false;
            }
        }

        /// <summary>
        /// Creates option buttons for visible options, skipping the first convPosition of them so
        /// the list can be scrolled. A single visible option is clicked straight away when
        /// autoSelectSingleConversationOption is set, and then no buttons are made.
        /// </summary>
        public void SetUpConversation(string roomID, string characterID, string conversationID, int convPosition, Rectangle dialogueWindow)
        {
            conversationPosition = convPosition;
            conversationTotal = 0;
            conversationNumberShown = 0;
            GUIButtonsDialogue = new List<GUIControlButtonDialogueOption>();
            Conversation conversation = GC.GETConversation(roomID, characterID, conversationID);
            if (conversation != null)
                if (conversation.COptions != null)
                {
                    int tempX = dialogueWindow.X;
                    int tempY = dialogueWindow.Y;

                    int numOfOptions = conversation.GetNumberOfVisibleOptions();
                    if(numOfOptions == 1 && XNAGame.GS.autoSelectSingleConversationOption)
                    {
                        GUIControlButtonDialogueOption fake_gui = new GUIControlButtonDialogueOption("blurt", tempX, tempY);
                        fake_gui.roomID = roomID;
                        fake_gui.characterID = characterID;
                        fake_gui.conversationID = conversationID;
                        fake_gui.optionID = conversation.GetVisibleOptions()[0].id;
                        fake_gui.DoClick(ref GC, ref PLAYER);

                        return;
                    }

                    int skipped = 0;
                    foreach (COption option in conversation.COptions)
                    {
                        if (option.isVisible && !option.alwaysInvisible)
                        {
                            // conversationTotal counts every visible option, including skipped
                            // ones and those that do not fit, while conversationNumberShown counts
                            // only the buttons added.
                            conversationTotal++;
                            if (convPosition > skipped) skipped++;
                            else
                            {
                                List<string> lines = PLAYER.SetUpDialogueLines(option.text, dialogueWindow.Width, VerbFont, false, true);
                                List<Vector2> positions = new List<Vector2>();

                                GUIControlButtonDialogueOption optionButton = new GUIControlButtonDialogueOption("blurt", tempX, tempY);

                                optionButton.x = tempX;
                                optionButton.y = tempY + 1;

                                // Lines stack by font height. For example, two 12-pixel lines from
                                // y 145 sit at 145 and 157, tempY ends at 169, and the button
                                // spans y 146 with height 22.
                                foreach (string line in lines)
                                {
                                    positions.Add(new Vector2(tempX, tempY));
                                    tempY += (int)(VerbFont.MeasureString(line).Y);
                                }
                                optionButton.width = dialogueWindow.Width;
                                optionButton.height = tempY - 1 - optionButton.y;
                                optionButton.lines = lines;
                                optionButton.positions = positions;

                                optionButton.roomID = roomID;
                                optionButton.characterID = characterID;
                                optionButton.conversationID = conversationID;
                                optionButton.optionID = option.id;

                                // A button that does not end above the window's bottom is left
                                // out, and tempY has already grown past it, so the options after
                                // it do not fit either.
                                if (optionButton.Bottom < dialogueWindow.Y + dialogueWindow.Height)
                                {
                                    conversationNumberShown++;
                                    GUIButtonsDialogue.Add(optionButton);
                                }
                                else
                                {
                                    System.Console.Write("Debug");
                                }
                            }
                        }
                    }
                }
        }

        /// <summary>
        /// Queues the option's script on the main thread and resumes the conversation when it
        /// finishes. Given initial text, the player says it first and the script is chained after.
        /// Without text, the status is cleared at once. It returns false when the script has no
        /// method.
        /// </summary>
        public bool RunConversationOptionOnMainThread(Conversation conversation, string scriptID, string initialPlayerText = null)
        {
            ExternalMethod scriptCallback = csScript.GetExternalConversationMethod(conversation, scriptID);

            if (scriptCallback != null)
            {
                if (initialPlayerText != null)
                {
                    InternalMethodStringCall saySomething = new InternalMethodStringCall("PLAYERSAY", new StringMethod(PLAYER.Say), initialPlayerText);
                    FireFromMainThread(saySomething, new OnFinishCallNextMethod(scriptCallback, new OnFinishResumeConversation(conversation)));
                    return true;
                }
                else
                {
                    FireFromMainThread(scriptCallback, new OnFinishResumeConversation(conversation));
                    ChangeCutsceneStatus("");
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Makes this the current conversation, remembering the previous one when the ID changes,
        /// and enters CONVERSATION status. With runStartScript, the status moves on to
        /// CUTSCENEPLAYERACTIVE and the start script is queued; when it exists the method returns
        /// without building options.
        /// </summary>
        public void InitConversation(Conversation conversation, bool runStartScript)
        {
            if (conversation == null)
                return;

            if (currentConversation == null || (conversation.id != currentConversation.id))
            {
                previousConversation = currentConversation;
                currentConversation = conversation;
            }

            currentConversationRunningStartScript = runStartScript;

            GC.cutSceneSkip = false;

            ChangeCutsceneStatus("CONVERSATION");

            if (runStartScript)
            {
                ChangeCutsceneStatus("CUTSCENEPLAYERACTIVE");
                string scriptID = conversation.startScriptID;

                if (RunConversationOptionOnMainThread(conversation, scriptID, null))
                    return;
            }

            if (conversation.id.StrEquals(currentConversation.id))
                InitSetupConversationCSharp(conversation, 0);
        }

        /// <summary>
        /// The same text area as InitSetupConversation, used for a conversation object instead of
        /// GC references.
        /// </summary>
        public void InitSetupConversationCSharp(Conversation conv, int pos)
        {
            Rectangle dialogueWindow = new Rectangle();
            int borderThingyness = 5;
            if (GUI_CONVERSATION != null)
            {
                GUI_CONVERSATION.visible = true;
                GUI_CONVERSATION.show = true;
                dialogueWindow = new Rectangle(GUI_CONVERSATION.x + borderThingyness, GUI_CONVERSATION.y + borderThingyness, GUI_CONVERSATION.width - 2 * borderThingyness, GUI_CONVERSATION.height - 2 * borderThingyness);
            }
            else
                dialogueWindow = new Rectangle(0, 0, localScreenWidth, localScreenHeight);

            SetUpConversationCSharp(conv, pos, dialogueWindow);
        }

        public void ReturnToConversationCSharp(Conversation conv)
        {
            InitConversation(conv, false);
        }

        public void RemoveOnFinishEvent()
        {
            if (GR.csScript.CurrentBlockingScript != null)
                GR.csScript.CurrentBlockingScript.RemoveOnFinishEvent();
        }

        /// <summary>
        /// Clears the conversation state, removes the blocking script's finish event so it does not
        /// resume the conversation, and advances the conversation's start script if one is waiting.
        /// </summary>
        public void EndConversationCSharp()
        {
            ChangeCutsceneStatus("");
            GC.convRoomRef = string.Empty;
            GC.convObjectRef = string.Empty;
            GC.convRef = string.Empty;
            GC.cutSceneSkip = false;

            RemoveOnFinishEvent();

            if (GR.csScript.ConversationStartScript != null)
            {
                GR.csScript.ConversationStartScript.AdvanceScriptAndPauseMain();
            }


            if (GUI_CONVERSATION != null)
            {
                GUI_CONVERSATION.visible = false;
                GUI_CONVERSATION.show = false;
            }
        }

        /// <summary>
        /// The same layout as SetUpConversation, but each button also keeps its option and
        /// conversation, there is no auto-select, and the result is bottom-aligned and optionally
        /// centred.
        /// </summary>
        public void SetUpConversationCSharp(Conversation conv, int convPosition, Rectangle dialogueWindow)
        {
            conversationPosition =  convPosition;
            conversationTotal = 0;
            conversationNumberShown = 0;
            GUIButtonsDialogue = new List<GUIControlButtonDialogueOption>();

            if (conv != null)
                if (conv.COptions != null)
                {
                    bool centralise = true;

                    int tempX           = dialogueWindow.X;
                    int tempY           = dialogueWindow.Y;


                    int numOfOptions    = conv.GetNumberOfVisibleOptions();
                    bool auto           = XNAGame.GS.autoSelectSingleConversationOption;

                    int skipped = 0;
                    foreach (COption option in conv.COptions)
                    {
                        if (option.isVisible && !option.alwaysInvisible)
                        {
                            conversationTotal++;
                            if (convPosition > skipped) skipped++;
                            else
                            {
                                List<string> lines = PLAYER.SetUpDialogueLines(option.text, dialogueWindow.Width, VerbFont, false, true);
                                List<Vector2> positions = new List<Vector2>();

                                GUIControlButtonDialogueOption optionButton = new GUIControlButtonDialogueOption("blurt", tempX, tempY);

                                optionButton.x = tempX;
                                optionButton.y = tempY + 1;

                                foreach (string line in lines)
                                {
                                    positions.Add(new Vector2(tempX, tempY));
                                    tempY += (int)(VerbFont.MeasureString(line).Y);
                                }
                                optionButton.width  = dialogueWindow.Width;
                                optionButton.height = tempY - 1 - optionButton.y;
                                optionButton.lines  = lines;
                                optionButton.positions = positions;

                                optionButton.conversationID    = conv.id;
                                optionButton.optionID          = option.id;
                                optionButton.conversationOption = option;
                                optionButton.Conversation = conv;


                                if (optionButton.Bottom < dialogueWindow.Y + dialogueWindow.Height)
                                {
                                    conversationNumberShown++;
                                    GUIButtonsDialogue.Add(optionButton);
                                }
                                else
                                {
                                    System.Console.Write("Debug");
                                }
                            }
                        }
                    }

                    // Moves all shown buttons by the space left in the window, so the block ends
                    // at the window's bottom. For example, 24 pixels of text in a 50-high window
                    // move every option down 26. The height also counts options that did not fit,
                    // and text taller than the window gives a negative move.
                    if (centralise)
                    {
                        int totalTextHeight = tempY - dialogueWindow.Y;
                        int yOffset = dialogueWindow.Height - totalTextHeight;

                        foreach (GUIControlButtonDialogueOption optionButton in GUIButtonsDialogue)
                        {
                            optionButton.y += yOffset;

                            for (int p = 0; p < optionButton.positions.Count; p++)
                            {
                                Vector2 prev = optionButton.positions[p];
                                optionButton.positions[p] = new Vector2(prev.X, prev.Y + yOffset);
                            }
                        }
                    }

                    // Each line's x is set from the width of the option's first line, e.g. a
                    // 100-wide first line around centre 160 starts at 110. Every line of one
                    // option shares that x.
                    if (conv.ForceCenterOptions)
                    {
                        int tempxPos = dialogueWindow.X + dialogueWindow.Width/2; // AGSDEF ForceCenterOptions

                        foreach (GUIControlButtonDialogueOption optionButton in GUIButtonsDialogue)
                        {
                            for (int p = 0; p < optionButton.positions.Count; p++)
                            {
                                string firstLine = optionButton.lines[0].Trim();
                                int lineWidth = (int)VerbFont.MeasureString(firstLine).X;
                                int halfWidth = lineWidth / 2;
                                int lineX = tempxPos - halfWidth;

                                optionButton.positions[p] = new Vector2(lineX, optionButton.positions[p].Y);
                            }
                        }
                    }
                }
        }
        #endregion

        #region Audio
        /// <summary>
        /// Resumes only what PauseSongsAndSounds paused and clears the flags so this happens once.
        /// </summary>
        private void ResumeAudioIfPaused()
        {
            if (GC.soundsPaused)
            {
                GC.soundsPaused = false;
                foreach (Sound s in GC.Sounds)
                {
                    if (s.sound != null)
                        if (s.sound.State == SoundState.Paused)
                            s.sound.Resume();
                }
            }

            if (GC.currentSongPaused)
            {
                GC.currentSongPaused = false;
                MediaPlayer.Resume();
            }
        }

        /// <summary>
        /// The flags record that something was actually paused, so ResumeAudioIfPaused knows what
        /// to resume.
        /// </summary>
        private void PauseSongsAndSounds()
        {
            if (GC.soundsPaused != true)
                foreach (Sound s in GC.Sounds)
                {
                    if (s.sound != null)
                        if (!s.sound.IsDisposed && s.sound.State == SoundState.Playing)
                        {
                            GC.soundsPaused = true;
                            s.sound.Pause();
                        }
                }
            if (MediaPlayer.State == MediaState.Playing)
            {
                GC.currentSongPaused = true;
                MediaPlayer.Pause();
            }
        }
        #endregion

        #region Interaction

        /// <summary>
        /// Acts on a click on an object in the given cursor mode. Without walk-to points, walk mode
        /// walks to the cursor and any other mode stops the player and fires the object's event.
        /// With walk-to points, a blocking walk to (wx, wy) is queued, with the event chained to
        /// run after it. A null control or a null object does nothing.
        /// </summary>
        private void ProcessPrimaryClickOnObjChar(GObject clicked, int cursorMode)
        {
            GUIControl gctrl = GC.GETGUIControlByIntID("CURSOR", cursorMode);

            if (gctrl == null)
                return;

            if (clicked == null)
                return;

            if (!clicked.enableWalktoXYPoints)
            {
                if (gctrl.id == "eModeWalkto")
                {
                    PLAYER.InitWalkOrMove(CURSOR.roomXY, 0, string.Empty, true, 0, false);
                    return;
                }
                else
                {
                    PLAYER.StandStill(false);
                    clicked.InvokeEvent(cursorMode);
                }
            }
            else
            {
                FireFromMainThread(new InternalMethodVector2Call("_XAGE_PLAYERWALK", new Vector2Method(PLAYER.WalkAndBlock), new Vector2(clicked.wx, clicked.wy)),
                    new OnFinishCallNextMethod(new InternalMethodIntCall("_XAGE_InvokeEvent", new IntMethod(clicked.InvokeEvent), cursorMode), null));
            }

            // verbclick is not set by the walk-mode path, which returns above.
            GC.verbclick = true;
        }

        /// <summary>
        /// Maps the cursor's room position into the object's current frame and reports whether that
        /// texel is opaque. It reads the cursor, not any passed point. For example, position x 100,
        /// xoff 10 and scale 2 give a left edge of 80, so a cursor at 90 tests frame column 5.
        /// </summary>
        public bool OverPixel(GObject obj)
        {
            if (obj.Texture == null)
                return false;
            if (obj.BodyAnimNum < 0)
                return false;

            float scale = obj.objectScale;

            AnimFrame thisAnim = obj.Anims[obj.BodyAnimNum];
            int minWx = (int)(obj.Position.X - thisAnim.xoff * scale);
            int x = (int)((CURSOR.roomX - minWx) / scale);
            if (x >= 0 && x <= thisAnim.x2)
            {
                int minWy = (int)(obj.Position.Y - thisAnim.yoff * scale);
                int y = (int)((CURSOR.roomY - minWy) / scale);

                if (y >= 0 && y <= thisAnim.y2)
                {
                    int xPixelToCheck = thisAnim.x1 + x;
                    int yPixelToCheck = thisAnim.y1 + y;

                    Color[] valueToCheck;
                    if (xPixelToCheck < obj.Texture.Width && yPixelToCheck < obj.Texture.Height)
                    {
                        singlePixelRectangle.X = xPixelToCheck;
                        singlePixelRectangle.Y = yPixelToCheck;
                        // Copies one texel into a shared one-element buffer through a reused
                        // rectangle, so no array is allocated per test.
                        obj.Texture.GetData(0, singlePixelRectangle, singlePixel, 0, 1);
                        valueToCheck = singlePixel;
                    }
                    else
                        return false;

                    if (valueToCheck[0].A > 0)
                        return true;
                }
            }

            return false;
        }
        #endregion

        #region Timers
        /// <summary>
        /// Counts active timers down by real elapsed time. A timer stops once at or below zero and
        /// may end slightly negative. Paused games freeze all timers.
        /// </summary>
        private void UpdateTimers(GameTime gameTime)
        {
            if (GC.Timers == null)
                return;
            if (SoftPause)
                return;

            float seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;

            foreach (GTimer t in GC.Timers)
            {
                if (t.timeRemaining > 0)
                    t.timeRemaining -= seconds;
            }
        }

        /// <summary>
        /// Game units to seconds, e.g. 40 × 0.025 = 1 second.
        /// </summary>
        internal float GetDelayInSeconds(float length)
        {
            return length * UnitOfTime;
        }
        #endregion

        #region Menu

        /// <summary>
        /// Shows the menu when one is configured and exit is not forced, and returns true.
        /// Otherwise it sends the Android activity to the background, pauses the audio and returns
        /// false, so the caller does not exit this screen.
        /// </summary>
        internal bool EndGame(bool forceExit)
        {
            if (XNAGame.GS.xageMenu_Use && !forceExit)
            {
                GR.ScreenManager.AddScreen(new TransitionScreen(XNAGame.GCType.Menu, false), GR.ControllingPlayer);
            }
            else
            {
                Android.App.Activity activity = Microsoft.Xna.Framework.Game.Activity;
                activity.MoveTaskToBack(true);
                PauseSongsAndSounds();
                return false;
            }

            return true;
        }
        #endregion

        #region File IO

        public void LoadStaticDataFromBinary(string section)
        {
            if (GC == null)
                return;

            Loader.LoadAllStaticDataFromBinary(GC, section);
        }

        /// <summary>
        /// Fills in script actions and conversation option actions from per-room and per-object
        /// binary files. Matching is by position, so the files must list scripts, conversations and
        /// options in the same order and number as the loaded content.
        /// </summary>
        public void LoadScriptsAndConversations(string section)
        {
            if (GC == null)
                return;

            // scripts
            foreach (Room room in GC.Rooms)
            {
                string filenamebinscript = "RoomScripts_" + room.id + ".xbs";
                List<Script> scriptsInBin = Loader.LoadBinaryScriptArray(section, filenamebinscript);
                if (scriptsInBin != null)
                {
                    int arraypos = 0;
                    foreach (Script script in room.Scripts)
                    {
                        script.Actions = scriptsInBin[arraypos].Actions;
                        arraypos++;
                    }
                }
            }
            {
                // conversations
                Room GlobalRoom = GC.GETRoom("GLOBAL");
                foreach (GObject obj in GlobalRoom.Objects)
                {
                    string filenamebinconv = "Conv_" + GlobalRoom.id + "_" + obj.id + ".xbs";
                    List<Conversation> convBins = Loader.LoadBinaryConversation(section, filenamebinconv);
                    if (convBins != null)
                    {
                        int arraypos = 0;
                        foreach (Conversation conv in obj.Conversations)
                        {
                            int arraypos2 = 0;
                            foreach (COption copt in conv.COptions)
                            {
                                copt.Actions = convBins[arraypos].COptions[arraypos2].Actions;
                                arraypos2++;
                            }
                            arraypos++;
                        }
                    }
                }
            }
        }

        #endregion

        #region interrupts
        private void GameplayScreenInterruptorCallBack()
        {
            if (GC.interruptor == null)
                return;

            throw (new Exception("ALEX:  Hookup CSharp script?"));
        }
        #endregion

        #region Helpers

        public static string GetRunTime()
        {
            if (IsMono())
                return "Mono";
            return ".NET";
        }

        /// <summary>
        /// Mono is detected by the presence of the Mono.Runtime type.
        /// </summary>
        public static bool IsMono()
        {
            Type type = Type.GetType("Mono.Runtime");
            if (type != null) return true;
            return false;
        }
        #endregion

        #region Variables & Objects

        private const float longestFadeTimeInSeconds = 2f;
        private const int mouseChangeThreshold = 3;

        /// <summary>
        /// Shades used for debug lines and the border bands. The RGB values, not the names, set
        /// each colour; Gold, for example, is (100, 200, 255).
        /// </summary>
        static Color Gray = new Color(80, 80, 80);
        static Color LightGray = new Color(200, 200, 200);
        static Color Yellow = new Color(255, 255, 0);
        static Color Red = new Color(255, 0, 0);
        static Color Green = new Color(0, 255, 0);

        static Color Gold = new Color(100, 200, 255);
        static Color DeepPink = new Color(255, 150, 200);
        static Color Purple = new Color(255, 0, 255);

        static Color CornflowerBlue = new Color(200, 200, 255);
        static Color SlateBlue = new Color(100, 100, 255);

        internal static string LoadFileName = string.Empty;

        [System.Xml.Serialization.XmlIgnore]
        public List<Overlay> Overlays = new List<Overlay>();

        /// <summary>
        /// The reverse comparer orders ALL_IN_ROOM for hit tests. The GUI comparer sets the drawing
        /// order of GUIs.
        /// </summary>
        static ComparerGObject reverseOrderObjectComparer = new ComparerGObject(true);
        static ComparerGUI normalOrderGUIComparer = new ComparerGUI(false);
        /// <summary>
        /// Reused hit list for GetObjectAtRoomXY, cleared on each call.
        /// </summary>
        private List<GObject> overSelectionBox = new List<GObject>(20);

        /// <summary>
        /// When false, no room, click or every-frame scripts are run and cutscene status is not
        /// synced to running scripts.
        /// </summary>
        public bool useCSharpScripts = true;

        public enum FadeDirection
        {
            None,
            FadeIn, 
            FadeOut
        }

        /// <summary>
        /// The ToString labels an entry with the ID of ALL_IN_ROOM at position num, so num must be
        /// a valid index into that list.
        /// </summary>
        internal struct zp
        {
            public int num;
            public int zpos;

            public override string ToString()
            {
                string nameofthing = "<unknown>";
                if (ALL_IN_ROOM != null)
                    nameofthing = ALL_IN_ROOM[num].id;
                return "ZP: " + nameofthing + ", " + zpos;
            }
        }

        private delegate void SayMethod(string s);

        public static System.Random Randy = new System.Random();

        private FpsCounter fpsCounter = new FpsCounter();

        /// <summary>
        /// The option buttons built by the SetUpConversation methods, read by the conversation
        /// update and drawing.
        /// </summary>
        internal static List<GUIControlButtonDialogueOption> GUIButtonsDialogue = new List<GUIControlButtonDialogueOption>();

        internal static bool CommentMP3 = false;

        public static bool DEBUG_FormOpen = false;
        public static bool DEBUG_Display = false;
        public static bool DEBUG_DisplayGarbage = false;

        public static bool DEBUG_ShowWalkBoxes = true;
        public static bool DEBUG_ShowWalkToPoints = true;
        public static bool DEBUG_ShowCharacterBoxes = true;
        public static bool DEBUG_ShowCharacterHotspots = true;
        public static bool DEBUG_ShowObjectBoxes = true;
        public static bool DEBUG_ShowObjectHotspots = true;
        public static bool DEBUG_ShowGuiBoxes = true;
        public static bool DEBUG_ShowCursorPosition = true;
        public static bool DEBUG_ShowCameraInfo = true;

        internal static bool DebugGameStateIO = false;

        Rectangle _backgroundRect = new Rectangle(0, 0, 0, 0);

        /// <summary>
        /// Gate for Window_ClientSizeChanged. RescaleGameToWindow lowers it while it applies its
        /// own changes.
        /// </summary>
        public static bool captureClientSizeChanged = false;

        public static bool hasDrawnOnce = false;

        private static Color TextOutlineColour = default(Color);
        private static Color[] singlePixel = new Color[1];
        private static Rectangle singlePixelRectangle = new Rectangle(0, 0, 1, 1);

        public static string RunTime = GetRunTime();

        [System.Xml.Serialization.XmlIgnore]
        public Conversation currentConversation;
        [System.Xml.Serialization.XmlIgnore]
        public Conversation previousConversation;
        public bool currentConversationRunningStartScript;

        public TaskScriptEngine csScript;
        private Pathfinding.Graphics.DrawContext _drawContext;
        private static ContentManager normalContent;
        private ZipLoader content;
        private GObject CurrentObjectUnderCursor;
        public RenderTarget2D renderTarget;
        public bool useRenderTarget;
        public Texture2D surface;
        internal TextureBank allTextures;
        internal FontBank allFonts;

        internal static GameContent GC;
        internal static XNAGame.GCType GCType;
        internal static bool SavedGame;
        internal static float UnitOfTime;
        internal static SpriteFont VerbFont;
        internal static SpriteFont VerbBorderFont;
        internal static Vector2 VerbFontSize;
        internal static SpriteFont DebugFont;
        internal static SpriteFont DefaultDialogueFont;
        internal static SpriteFont DefaultGuiFont;

        /// <summary>
        /// Seconds left until the next script tick. At or below zero, Update runs a tick and resets
        /// it to UnitOfTime.
        /// </summary>
        public float fScript;
        public Texture2D Background;
        public Texture2D Blank;

        internal static int conversationPosition;
        internal static int conversationNumberShown;
        internal static int conversationTotal;
        internal static bool overAnyGUI;
        internal static bool SoftPause;
        internal static Game1 GR;
        internal static GUI GUI_CONVERSATION;
        internal static Color GUI_CONVERSATION_COLOUR_OVER;
        internal static Color GUI_CONVERSATION_COLOUR_NORMAL;
        internal static GUICursor CURSOR;
        internal static GObject PLAYER;
        internal static GObject CAMERA;
        internal static Room CURRENT_ROOM;
        internal static Room GLOBAL_ROOM;
        internal static GObject[] CHARACTERS_IN_ROOM;
        internal static GObject[] GLOBAL_CHARACTERS;
        internal static GObject[] GLOBAL_INVENTORY;
        internal static GObject[] INVENTORY;
        internal static GObject[] OBJECTS_IN_ROOM;
        internal static GObject[] OBJECTS_BY_INTID;
        internal static List<GObject> ALL_IN_ROOM;
        internal static WalkBox[] WALKBOXES;
        internal static WalkBox[] WALKBOXES_BY_INTID;

        internal static bool INPUT_cursorActive;
        internal static Vector2 INPUT_cursorMovement;
        internal static Vector2 INPUT_rawMousePos;
        internal static bool INPUT_click;
        internal static bool INPUT_clickHold;
        internal static bool INPUT_altClick;
        internal static bool INPUT_skipCutScene;
        internal static bool INPUT_debugButton1;
        internal static bool INPUT_debugButton2;
        internal static bool INPUT_debugButton3;
        internal static bool INPUT_debugButton4;
        internal static bool INPUT_dUp;
        internal static bool INPUT_dDown;
        internal static bool INPUT_dLeft;
        internal static bool INPUT_dRight;
        internal static bool INPUT_Progress;
        internal static bool INPUT_toggleFullScreen;
        internal static bool SkipTalking;

        internal int localScreenWidth;
        internal int localScreenHeight;
        internal int localScreenCentreX;
        internal float localScreenScale;
        internal float localScreenScaleX;
        internal float localScreenScaleY;
        internal int localScreenOffsetX;
        internal int localScreenOffsetY;
        internal int windowWidthBeforeFullScreen;
        internal int windowHeightBeforeFullScreen;
        internal float adjusted320scale;

        private List<GObject> DeleteFAFs;

        [System.Xml.Serialization.XmlIgnore]
        internal static PrimitiveLine omniBrush;

        [System.Xml.Serialization.XmlIgnore]
        private Global.UserInputType currentInputType;

        [System.Xml.Serialization.XmlIgnore]
        private int mouseChangeCount;

        public bool NoGUI;
        public bool BreakpointLast;

        [System.Xml.Serialization.XmlIgnore]
        public bool applyChangesSignal;

        private bool changeRoomSignal;
        private string changeRoomSignalRoomTag;
        private bool changeRoomSignalResumingSavedGame;
        private bool isInit;
        private bool isLoaded;
        public static GameTime gt;
        private bool freeMouseControl;
        private Vector2 oldDrawPos;
        public static bool isDrawing;
        public long oldTotalMemory;
        /// <summary>
        /// 255 shows the room fully and 0 shows black. The byte starts at 0, so a room stays black
        /// until a fade-in raises it.
        /// </summary>
        public byte GameRoomAlpha;
        private int GameFadeSpeed;
        private FadeDirection GameRoomFade;

        public Color fadeColor = Color.Black;

        #endregion

        /// <summary>
        /// The -1 and null starting values make the first RescaleGameToWindow always apply the
        /// device settings.
        /// </summary>
        private int lastSetWidth    = -1;
        private int lastSetHeight   = -1;
        private bool? lastSetFullScreen = null;

        /// <summary>
        /// Calls queued by FireFromMainThread, drained by CallQueuedMethodsInMainThread and cleared
        /// by KillAllScripts.
        /// </summary>
        private List<ExternalMethodToCall> ExternalMethodsToCallInMainThread = new List<ExternalMethodToCall>();

        private List<OnFinishEvent> OnFinishEventsToCallInMainThread = new List<OnFinishEvent>();

        [System.Xml.Serialization.XmlIgnore]
        public Global.ICharacter player
        {
            get
            {
                return PLAYER;
            }
        }


        /// <summary>
        /// Indexed by IntID, with null where no object has that ID.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Global.IObject[] ObjectsInRoom
        {
            get
            {
                return OBJECTS_BY_INTID;
            }
        }

        /// <summary>
        /// Indexed by IntID. Gaps hold blank WalkBoxes, never null.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Global.IRegion[] RegionsInRoom
        {
            get
            {
                return WALKBOXES_BY_INTID;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public Global.IMouse AGSMouse
        {
            get
            {
                return CURSOR;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public Global.ISystem AGSSystem
        {
            get
            {
                return _system;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public Global.IGame AGSGame
        {
            get
            {
                return _game;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public Global.IRoom CurrentRoom
        {
            get
            {
                return CURRENT_ROOM;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public Global.UserInputType CurrentInputType
        {
            get
            {
                return currentInputType;
            }
        }

        Global.ISystem _system = null;

        Global.IGame _game = null;

        System.Action actionLoadBackgroundTexture = null;

        /// <summary>
        /// Inclusive upper bound: Random(5) gives 0 to 5, and Random(0) always gives 0.
        /// </summary>
        public int Random(int max)
        {
            return Randy.Next(max + 1);
        }

        /// <summary>
        /// Frames per second become the unit of script time, e.g. 40 gives 0.025 seconds, and the
        /// XNA step follows through UpdateTimeStep.
        /// </summary>
        public void SetGameSpeed(int framesPerSecond)
        {
            float unitOfTime = 1.0f / framesPerSecond;
            XNAGame.GS.unitOfTimeInSeconds = unitOfTime;
            UpdateTimeStep();
        }

        /// <summary>
        /// Whole milliseconds, truncated, e.g. a unit of 1/60 second gives a 16 ms step, about 62.5
        /// updates a second.
        /// </summary>
        public void UpdateTimeStep()
        {
            XNAGame.XnaGameRef.TargetElapsedTime = new TimeSpan(0, 0, 0, 0, (int)(XNAGame.GS.unitOfTimeInSeconds * 1000f));
        }

        public int GetGameSpeed()
        {
            NotImplemented.ReturnVoid("GetGameSpeed(untested)");

            int framesPerSecond = (int)(1f / XNAGame.GS.unitOfTimeInSeconds);
            return framesPerSecond;
        }

        public void SaveGameSlot(int slot, string description)
        {
            SaveGameIO.SaveGame(slot, description, GC, csScript.GetCurrentScriptInstance());
        }

        public void RestoreGameSlot(int slot)
        {
            SaveGameIO.LoadSavedGame<Mivivex.XAGE.Global.GameContent>(slot);
        }

        /// <summary>
        /// Returns 1 when the cutscene was being skipped at the time, else 0, then clears both the
        /// status and the skip.
        /// </summary>
        public int EndCutscene()
        {
            int skipped = 0;
            if (GC.cutSceneSkip)
                skipped = 1;
            ChangeCutsceneStatus("");
            GC.cutSceneSkip = false;

            return skipped;
        }

        /// <summary>
        /// Converts the timeout from game units to seconds, e.g. 40 units at 0.025 seconds gives 1
        /// second, on a timer named by its number that the lookup creates when missing.
        /// </summary>
        public void SetTimer(int timerNo, int timeout)
        {
            float length = GR.GetDelayInSeconds(timeout);

            Global.GTimer timer = GC.GetOrCreateTimer(timerNo.ToString());
            timer.timeRemaining = length;
        }

        /// <summary>
        /// Asking about a number never set creates a timer for it through the same lookup. A timer
        /// at or below zero counts as expired.
        /// </summary>
        public bool IsTimerExpired(int timerNo)
        {
            string timerID = timerNo.ToString();
            Global.GTimer timer = GC.GetOrCreateTimer(timerID);
            if (timer != null)
            {
                if (timer.timeRemaining <= 0)
                {
                    if (timerID == "1")
                        Console.Write("");
                    return true;
                }
                else
                    return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Math.Round rounds halves to even, so 2.5 gives 2 and 3.5 gives 4. Floor rounds toward
        /// negative infinity, so -1.5 gives -2. An unlisted direction returns -1.
        /// </summary>
        public int FloatToInt(float value, Global.RoundDirection roundDirection = Global.RoundDirection.eRoundDown)
        {
            switch (roundDirection)
            {
                case Global.RoundDirection.eRoundDown:
                    return ((int)(Math.Floor(value)));
                case Global.RoundDirection.eRoundUp:
                    return ((int)(Math.Ceiling(value)));
                case Global.RoundDirection.eRoundNearest:
                    return ((int)(Math.Round(value)));
                default:
                    return -1;
            }
        }

        public int DoubleToInt(double value, Global.RoundDirection roundDirection = Global.RoundDirection.eRoundDown)
        {
            switch (roundDirection)
            {
                case Global.RoundDirection.eRoundDown:
                    return ((int)(Math.Floor(value)));
                case Global.RoundDirection.eRoundUp:
                    return ((int)(Math.Ceiling(value)));
                case Global.RoundDirection.eRoundNearest:
                    return ((int)(Math.Round(value)));
                default:
                    return -1;
            }
        }

        public float IntToFloat(int value)
        {
            return value;
        }

        /// <summary>
        /// Switches the current room to one of its background textures by index and loads it
        /// directly rather than through the bank. An index past the end does nothing. Because
        /// textureRef changes, ChangeRoom2 later releases this texture instead of the original one.
        /// </summary>
        public void SetBackgroundFrame(int frame)
        {
            Global.Room room = CURRENT_ROOM;
            if (room == null)
                return;

            if (frame >= room.textureBackgroundIDs.Count)
                return;

            room.textureRef = room.textureBackgroundIDs[frame];
            if (String.IsNullOrEmpty(room.textureRef))
            {
                Background = null;
            }
            else
            {
                bool safe = true;
                if (safe)
                    Background = GR.LoadTexture("Art\\Rooms\\", room.textureRef);
            }
        }

        /// <summary>
        /// The position of the current texture in the room's background list, or -1 with no room or
        /// an unlisted texture.
        /// </summary>
        public int GetBackgroundFrame()
        {
            Global.Room room = CURRENT_ROOM;
            if (room == null)
                return -1;

            return room.textureBackgroundIDs.IndexOf(room.textureRef);
        }

        /// <summary>
        /// With no previous conversation this ends the dialog. Otherwise it returns to the previous
        /// one without showing options.
        /// </summary>
        public void GotoPreviousDialog()
        {
            if (previousConversation == null)
                this.StopDialog();
            else 
                this.previousConversation.Return(false);
        }

        /// <summary>
        /// The sound ID is SOUND followed by the number, e.g. SOUND3, played once at full volume.
        /// </summary>
        public void PlaySound(int soundNo)
        {
            string soundID = "SOUND" + soundNo;
            float volume = 1;
            bool loop = false;
            GR.PlaySound(soundID, volume, loop);
        }

        public int IsGamePaused()
        {
            if (SoftPause)
                return 1;
            return 0;
        }

        /// <summary>
        /// Clears cutscene status before restarting so the new run does not begin inside a
        /// cutscene. Off the main thread it queues itself.
        /// </summary>
        public void RestartGame()
        {
            if (!TaskScriptEngine.IsMainThread())
            {
                FireFromMainThread(new InternalMethodCall("Restart", RestartGame), null, false);
                return;
            }

            ChangeCutsceneStatus("");
            XNAGame.XnaGameRef.OffWeGo();
            ExitScreen();
        }

        /// <summary>
        /// Blocks the calling script for length game units. It needs a current blocking script, and
        /// zero or negative length returns at once.
        /// </summary>
        public void Wait(int length)
        {
            if (length <= 0)
                return;

            DebugInfo.Output("Waiting(" + length + ")");

            csScript.CurrentBlockingScript.SetWaitTime(GR.GetDelayInSeconds(length));
            Global.CSScriptStatusUtil.Block(ref csScript.CurrentBlockingScript);
        }

        /// <summary>
        /// A larger speed fades more slowly: the step per update is 65 - speed, so 64 steps 1 alpha
        /// per update and takes 255 updates, while 1 steps 64. The calling script waits one unit at
        /// a time until Update finishes the fade.
        /// </summary>
        public void FadeIn(int speed)
        {
            speed = speed.EnforceIntBoundaries(1, 64);
            
            int calculatedSpeed = Math.Abs(speed - 65);

            StartGameRoomFade(FadeDirection.FadeIn, calculatedSpeed);
            while (this.GameRoomFade != FadeDirection.None)
            {
                Wait(1);
            }
        }

        public void FadeOut(int speed)
        {
            speed = speed.EnforceIntBoundaries(1, 64);

            int calculatedSpeed = Math.Abs(speed - 65);

            StartGameRoomFade(FadeDirection.FadeOut, calculatedSpeed);
            while (this.GameRoomFade != FadeDirection.None)
            {
                Wait(1);
            }
        }
        public void ResetRoom(int roomNumber)
        {
            NotImplemented.ReturnVoid("ResetRoom");
        }

        public int HasPlayerBeenInRoom(int roomNumber)
        {
            return NotImplemented.ReturnInt("HasPlayerBeenInRoom");
        }

        /// <summary>
        /// Lets the current room's on_mouse_click handle the button first and the global room's
        /// only if that one did not.
        /// </summary>
        public bool PreProcessClick(Global.MouseButton button)
        {
            bool handled = csScript.RunExternalMouseClickMethod(CURRENT_ROOM, "on_mouse_click", button);
            if (!handled)
            {
                handled = csScript.RunExternalMouseClickMethod(GLOBAL_ROOM, "on_mouse_click", button);
            }

            return handled;
        }

        /// <summary>
        /// Script coordinates become room coordinates. Half-size mode doubles them, then the scroll
        /// offset is removed, e.g. 50 with offset -100 gives 100 + 100 = 200.
        /// </summary>
        public void AdjustScreenToRoomCoords(ref int x, ref int y)
        {
            x = Game1.AdjustCoordinateUp(x) - GC.backgroundOffsetX;
            y = Game1.AdjustCoordinateUp(y) - GC.backgroundOffsetY;
        }

        /// <summary>
        /// An object at the point gets the click in this cursor mode. Otherwise the player walks to
        /// the cursor's room position, whatever point was passed.
        /// </summary>
        public void ProcessClick(int x, int y, int cursorMode, bool adjustCoords = false)
        {
            if (adjustCoords)
                AdjustScreenToRoomCoords(ref x, ref y);

            GObject clicked = GR.GetObjectAtRoomXY(x, y);
            if (clicked != null)
            {
                ProcessPrimaryClickOnObjChar(clicked, cursorMode);
                return;
            }
            else
                PLAYER.InitWalkOrMove(CURSOR.roomXY, 0, null, true, 0, false);
        }

        public int SetGameOption(int option, int value)
        {
            return NotImplemented.ReturnInt("SetGameOption");
        }

        public int GetGameOption(int option)
        {
            return NotImplemented.ReturnInt("GetGameOption");
        }

        public void Debug(int command, int data)
        {
            NotImplemented.ReturnVoid("Debug");
        }

        public void CallRoomScript(int value)
        {
            NotImplemented.ReturnVoid("CallRoomScript");
        }

        /// <summary>
        /// Classifies what lies at script coordinates by the object's type. Hotspots and characters
        /// are named, and every other type counts as an object. The lookup is not forced, so
        /// coordinates that equal the cursor's return the object Update found this frame.
        /// </summary>
        public Global.LocationType GetLocationType(int x, int y)
        {
            x = Game1.AdjustCoordinateUp(x) - GC.backgroundOffsetX;
            y = Game1.AdjustCoordinateUp(y) - GC.backgroundOffsetY;

            GObject gObject = GetObjectAtRoomXY(x, y);
            if (gObject != null)
            {
                switch (gObject.ObjType)
                {
                    case Global.ObjectType.Character:
                        return Global.LocationType.eLocationCharacter;
                    case Global.ObjectType.Hotspot:
                        return Global.LocationType.eLocationHotspot;
                    case Global.ObjectType.Object:
                    default:
                        return Global.LocationType.eLocationObject;
                }
            }

            return Global.LocationType.eLocationNothing;
        }

        public int GetWalkableAreaAt(int screenX, int screenY)
        {
            return NotImplemented.ReturnInt("GetWalkableAreaAt");
        }

        /// <summary>
        /// Coordinates are used as given, in GUI space. The first inventory window reporting an
        /// item under them wins.
        /// </summary>
        public Global.IInventoryItem GetInventoryAtScreenXY(int x, int y)
        {
            foreach (GUI gui in GC.GUIs)
            {
                foreach (GUIControl ctrl in gui.controls)
                {
                    GUIControlInventoryWindow invWindow = ctrl as GUIControlInventoryWindow;
                    if (invWindow != null)
                    {
                        GObject obj;
                        invWindow.IsOver(gui, x, y, PLAYER, out obj);
                        if (obj != null)
                        {
                            return obj;
                        }
                    }
                }
            }

            return null;
        }

        public Global.IObject GetObjectAtScreenXY(int x, int y)
        {
            AdjustScreenToRoomCoords(ref x, ref y);

            return GetObjectAtRoomXY(x, y);
        }

        public int GetScalingAt(int x, int y)
        {
            return NotImplemented.ReturnInt("GetScalingAt");
        }

        public int GetRoomProperty(string property)
        {
            return NotImplemented.ReturnInt("GetRoomProperty");
        }

        public int IsInteractionAvailable(int x, int y, string cursorMode)
        {
            return NotImplemented.ReturnInt("IsInteractionAvailable");
        }

        public void RemoveWalkableArea(int area)
        {
            NotImplemented.ReturnVoid("RemoveWalkableArea");
        }

        public void RestoreWalkableArea(int area)
        {
            NotImplemented.ReturnVoid("RestoreWalkableArea");
        }

        public void SetAreaScaling(int area, int min, int max)
        {
            NotImplemented.ReturnVoid("SetAreaScaling");
        }

        public void DisableGroundLevelAreas(int disableTints)
        {
            NotImplemented.ReturnVoid("DisableGroundLevelAreas");
        }

        public void EnableGroundLevelAreas()
        {
            NotImplemented.ReturnVoid("EnableGroundLevelAreas");
        }

        public void SetWalkBehindBase(int area, int baseline)
        {
            NotImplemented.ReturnVoid("SetWalkBehindBase");
        }

        public void SetGlobalInt(int globalInt, int value)
        {
            NotImplemented.ReturnVoid("SetGlobalInt");
        }

        public int GetGlobalInt(int globalInt)
        {
            return NotImplemented.ReturnInt("GetGlobalInt");
        }

        public void FlipScreen(int way)
        {
            NotImplemented.ReturnVoid("FlipScreen");
        }

        public void ClaimEvent()
        {
            NotImplemented.ReturnVoid("ClaimEvent");
        }

        public void SetTextWindowGUI(int gui)
        {
            NotImplemented.ReturnVoid("SetTextWindowGUI");
        }

        /// <summary>
        /// The font name is not used; widths always come from VerbFont, and null text measures 0.
        /// </summary>
        public int GetTextWidth(string text, string fontType)
        {
            NotImplemented.ReturnInt("GetTextWidth(fontType-defaults to verbfont)", true);
            if (text == null)
                return 0;
            return (int)VerbFont.MeasureString(text).X;
        }

        public int GetTextHeight(string text, string fontType, int width)
        {
            return NotImplemented.ReturnInt("GetTextHeight");
        }

        public void GiveScore(int points)
        {
            NotImplemented.ReturnVoid("GiveScore");
        }

        public void UpdateInventory()
        {
            NotImplemented.ReturnVoid("UpdateInventory");
        }

        public int AreThingsOverlapping(int thing1, int thing2)
        {
            return NotImplemented.ReturnInt("AreThingsOverlapping");
        }

        public void SetVoiceMode(Global.eVoiceMode eVoiceMode)
        {
            NotImplemented.ReturnVoid("SetVoiceMode");
        }

        public void SetSkipSpeech(int skipFlag)
        {
            NotImplemented.ReturnVoid("SetSkipSpeech");
        }

        public void SetSpeechStyle(Global.eSpeechStyle eSpeechStyle)
        {
            NotImplemented.ReturnVoid("SetSpeechStyle");
        }

        public void SetMultitaskingMode(int mode)
        {
            NotImplemented.ReturnVoid("SetMultiTasking");
        }

        /// <summary>
        /// Forces the background path of EndGame, so no menu is shown.
        /// </summary>
        public void AbortGame(String message)
        {
            NotImplemented.ReturnVoid("AbortGame(message)", true);
            EndGame(true);
        }

        /// <summary>
        /// Credits, if enabled, replace this screen. Otherwise the screen exits only when EndGame
        /// showed the menu; a backgrounded app keeps it.
        /// </summary>
        public void QuitGame(int promptUser)
        {
            NotImplemented.ReturnVoid("QuitGame(promptUser)", true);

            if (XNAGame.GS.useCredits)
            {
                GR.ScreenManager.AddScreen(new TransitionScreen(XNAGame.GCType.Credits, false), GR.ControllingPlayer);
                GR.ExitScreen();
            }
            else
            {
                if (GR.EndGame(false))
                {
                    GR.ExitScreen();
                }
            }
        }

        public void RestoreGameDialog()
        {
            NotImplemented.ReturnVoid("RestoreGameDialog");
        }

        public void SaveGameDialog()
        {
            NotImplemented.ReturnVoid("SaveGameDialog");
        }

        public void DeleteSaveSlot(int slot)
        {
            SaveGameIO.DeleteSavedGame(slot);
        }

        /// <summary>
        /// SoftPause stops every-frame scripts, object updates, timers and room clicks in Update.
        /// </summary>
        public void PauseGame()
        {
            SoftPause = true;
            NotImplemented.ReturnVoid("PauseGame(implement)");
        }

        public void UnPauseGame()
        {
            SoftPause = false;
            NotImplemented.ReturnVoid("UnPauseGame(implement)");
        }

        public void SkipUntilCharacterStops(int CHARID)
        {
            NotImplemented.ReturnVoid("SkipUntilCharacterStops");
        }

        /// <summary>
        /// CUTSCENESTART blocks room clicks. Update clears only CUTSCENEPLAYERACTIVE automatically,
        /// so this status stays until something ends the cutscene.
        /// </summary>
        public void StartCutscene(Global.CutsceneSkipType cutSceneSkipType)
        {
            GR.ChangeCutsceneStatus("CUTSCENESTART");
            NotImplemented.ReturnVoid("StartCutScene(cutSceneSkipType)", true);
        }

        public void StopDialog()
        {
            NotImplemented.ReturnVoid("StopDialog() - EndConversation", true);
            EndConversationCSharp();
        }

        public void Display(String message)
        {
            NotImplemented.ReturnVoid("Display");
        }

        public void DisplayAt(int x, int y, int width, string message)
        {
            NotImplemented.ReturnVoid("DisplayAt");
        }

        public void DisplayAtY(int y, string message)
        {
            NotImplemented.ReturnVoid("DisplayAtY");
        }

        public void DisplayMessage(int messageNumber)
        {
            NotImplemented.ReturnVoid("DisplayMessage");
        }

        public void DisplayMessageAtY(int messageNumber, int y)
        {
            NotImplemented.ReturnVoid("DisplayMessageAtY");
        }

        public void DisplayTopBar(int y, int textColor, int backColor, string title, string text)
        {
            NotImplemented.ReturnVoid("DisplayTopBar");
        }

        public void DisplayMessageBar(int y, int textColor, int backColor, string title, int message)
        {
            NotImplemented.ReturnVoid("DisplayMessageBar");
        }

        public void TintScreen(int red, int green, int blue)
        {
            NotImplemented.ReturnVoid("TintScreen");
        }

        public void SetAmbientTint(int red, int green, int blue, int saturation, int luminance)
        {
            NotImplemented.ReturnVoid("SetAmbientTint");
        }

        /// <summary>
        /// One-pixel steps within a one-pixel bound for amount game units.
        /// </summary>
        public void ShakeScreen(int amount)
        {
            int delay     = 1;
            int ferocity  = 1;
            int screenShakeLength  = amount;

            GR.InitShakeScreen(delay, ferocity, screenShakeLength);
            NotImplemented.ReturnVoid("ShakeScreen(untested)");
        }

        public void ShakeScreenBackground(int delay, int amount, int length)
        {
            GR.InitShakeScreen(delay, amount, length);
            NotImplemented.ReturnVoid("ShakeScreenBackground(untested)");
        }

        public void SetScreenTransition(Global.TransitionStyle transitionStyle)
        {
            NotImplemented.ReturnVoid("SetScreenTransition");
        }

        public void SetNextScreenTransition(Global.TransitionStyle transitionStyle)
        {
            NotImplemented.ReturnVoid("SetNextScreenTransition");
        }

        public void SetFadeColor(int red, int green, int blue)
        {
            NotImplemented.ReturnVoid("SetFadeColor");
        }

        /// <summary>
        /// Scrolls so that (x, y) is the top-left corner of the view, and detaches the camera.
        /// </summary>
        public void SetViewport(int x, int y)
        {
            GR.SetCameraXY(x, y, "Top Left");
        }

        /// <summary>
        /// Gives the camera back to the player.
        /// </summary>
        public void ReleaseViewport()
        {
            GR.SetCamera(PLAYER);
        }

        /// <summary>
        /// The view's left edge in script units: the offset negated and, in half-size mode, halved,
        /// e.g. offset -200 gives 100.
        /// </summary>
        public int GetViewportX()
        {
            return -Game1.AdjustCoordinateDown(GC.backgroundOffsetX);
        }

        public int GetViewportY()
        {
            return -Game1.AdjustCoordinateDown(GC.backgroundOffsetY);
        }

        public int GetGraphicalVariable(string variableName)
        {
            return NotImplemented.ReturnInt("GetGraphicalVariable");
        }
        public void SetGraphicalVariable(string variableName, int value)
        {
            NotImplemented.ReturnVoid("SetGraphicalVariable");
        }

        public void DisableInterface()
        {
            NotImplemented.ReturnVoid("DisableInterface");
        }

        public void EnableInterface()
        {
            NotImplemented.ReturnVoid("EnableInterface");
        }

        /// <summary>
        /// The interface counts as enabled only while no cutscene status is set.
        /// </summary>
        public int IsInterfaceEnabled()
        {
            if (string.IsNullOrEmpty(GC.cutSceneStatus))
                return 1;
            return 0;
        }

        /// <summary>
        /// Volume runs from 0 to 255 and maps to 0 to 1, e.g. 128 gives about 0.5. The sound ID is
        /// sound followed by the number. The channel and position are not used.
        /// </summary>
        public void PlayAmbientSound(int channel, int sound, int volume, int x, int y)
        {
            string soundID = "sound" + sound;
            float playvol = volume / 255f;
            bool loop = false;
            GR.PlaySound(soundID, playvol, loop);
            NotImplemented.ReturnVoid("PlayAmbientSound(x,y)", true);
        }

        public int WaitKey(int waitLoops)
        {
            return NotImplemented.ReturnInt("WaitKey");
        }

        public int WaitMouseKey(int waitLoops)
        {
            return NotImplemented.ReturnInt("WaitMouseKey");
        }

        public bool IsKeyPressed(Global.eKeyCode eKeyCode)
        {
            return NotImplemented.ReturnBool("IsKeyPressed");
        }

        public void SetSpeechVolume(int volume)
        {
            NotImplemented.ReturnVoid("SetSpeechVolume");
        }

        public int SaveScreenShot(string filename)
        {
            return NotImplemented.ReturnInt("SaveScreenShot");
        }

        public int IsMusicVoxAvailable()
        {
            return NotImplemented.ReturnInt("IsMusicVoxAvaialble");
        }
        public int IsVoxAvailable()
        {
            return NotImplemented.ReturnInt("IsVocAvailable");
        }

        public void PlayFlic(int flcNumber, int options)
        {
            NotImplemented.ReturnVoid("PlayFlic");
        }

        public void PlayVideo(string filename, Global.VideoSkipStyle videoSkipStyle, int flags)
        {
            NotImplemented.ReturnVoid("PlayVideo");
        }

        public void CyclePalette(int start, int end)
        {
            NotImplemented.ReturnVoid("CyclePalette");
        }

        public void SetRestartPoint()
        {
            NotImplemented.ReturnVoid("SetRestartPoint");
        }

        public string GetTranslation(string originalText)
        {
            return NotImplemented.ReturnString("GetTranslation");
        }

        public int IsTranslationAvailable()
        {
            return NotImplemented.ReturnInt("IsTranslationAvailable");
        }

        public void SetPalRGB(int slot, int r, int g, int b)
        {
            NotImplemented.ReturnVoid("SetPalRGB");
        }

        public void UpdatePalette()
        {
            NotImplemented.ReturnVoid("UpdatePalette");
        }

        public string FormatStringAGS(string format, object arg1 = null, object arg2 = null, object arg3 = null, object arg4 = null, object arg5 = null)
        {
            return FormatString(format, arg1, arg2, arg3, arg4, arg5);
        }

        /// <summary>
        /// Converts the printf-style text with PrepareString, then picks the string.Format overload
        /// by which arguments are non-null. A null in the middle matches no case and returns the
        /// converted text unfilled. For example, Score: %d with 5 gives Score: 5.
        /// </summary>
        public static string FormatString(string s, object obj1 = null, object obj2 = null, object obj3 = null,  object obj4 = null, object obj5 = null)
        {
            string format = PrepareString(s);

            if (obj1 != null && obj2 == null && obj3 == null && obj4 == null && obj5 == null)
            {
                return string.Format(format, obj1);
            }

            if (obj2 != null && obj3 == null && obj4 == null && obj5 == null)
            {
                return string.Format(format, obj1, obj2);
            }

            if (obj2 != null && obj3 != null && obj4 == null && obj5 == null)
            {
                return string.Format(format, obj1, obj2, obj3);
            }

            if (obj2 != null && obj3 != null && obj4 != null && obj5 == null)
            {
                return string.Format(format, obj1, obj2, obj3, obj4);
            }

            if (obj2 != null && obj3 != null && obj4 != null && obj5 != null)
            {
                return string.Format(format, obj1, obj2, obj3, obj4, obj5);
            }

            return format;
        }

        /// <summary>
        /// Rewrites each % specifier as a numbered .NET placeholder, in order: %d or %s gives {n},
        /// %03d gives {n:000}, %.2f gives {n:0.00}, %% stays until the end, and a lone final %
        /// stays as it is. Afterwards [ becomes a newline and %% becomes %. For example, %d
        /// coins[%s becomes {0} coins, a newline, {1}.
        /// </summary>
        private static string PrepareString(string s)
        {
            if (s.IndexOf('%') >= 0)
            {
                StringBuilder sb = new StringBuilder();
                bool found = true;
                int objectCount = 0;
                while (found)
                {
                    int pos = s.IndexOf('%');
                    if (pos >= 0)
                    {
                        sb.Append(s.Substring(0, pos));
                        s = s.Substring(pos);
                        char specifier = GetChar(s, 1);
                        switch (specifier)
                        {
                            case '%':
                                {
                                    sb.Append("%%");
                                    s = s.Substring(2);
                                    break;
                                }
                            case '0':  // e.g. %03d 
                                {
                                    char digit = GetChar(s, 2);
                                    int zeroCount = 0;
                                    if (char.IsDigit(digit)) int.TryParse(digit.ToString(), out zeroCount);
                                    sb.Append("{");
                                    sb.Append(objectCount);
                                    if (zeroCount > 0)
                                    {
                                        sb.Append(":");
                                        for (int p = 0; p < zeroCount; p++)
                                        {
                                            sb.Append("0");
                                        }
                                    }
                                    sb.Append("}");
                                    // Skips the four characters of a form like %03d. Only the
                                    // single digit after the 0 or the dot is read, so a longer
                                    // width is not carried over.
                                    s = s.Substring(4);
                                    objectCount++;
                                    break;
                                }
                            case '.':
                                {
                                    char digit = GetChar(s, 2);
                                    int zeroCount = 0;
                                    if (char.IsDigit(digit)) int.TryParse(digit.ToString(), out zeroCount);
                                    sb.Append("{");
                                    sb.Append(objectCount);
                                    if (zeroCount > 0)
                                    {
                                        sb.Append(":0.");
                                        for (int p = 0; p < zeroCount; p++)
                                        {
                                            sb.Append("0");
                                        }
                                    }
                                    sb.Append("}");
                                    s = s.Substring(4);
                                    objectCount++;
                                    break;
                                }
                            case '\0':  // a lone '%' at the end stays as it is
                                {
                                    sb.Append("%");
                                    s = s.Substring(1);
                                    break;
                                }
                            default:
                                {
                                    sb.Append("{");
                                    sb.Append(objectCount);
                                    sb.Append("}");
                                    s = s.Substring(2);
                                    objectCount++;
                                    break;
                                }
                        }
                    }
                    else
                    {
                        sb.Append(s);
                        found = false;
                    }
                }
                s = sb.ToString();
            }

            StringBuilder finalString = new StringBuilder(s);
            finalString = finalString.Replace("[", Environment.NewLine);
            finalString = finalString.Replace("%%", "%");

            return finalString.ToString();
        }

        /// <summary>
        /// Returns the character at pos, or '\0' past the end, which PrepareString treats as a
        /// trailing %.
        /// </summary>
        private static char GetChar(string s, int pos)
        {
            if (pos < s.Length)
                return s[pos];
            return '\0';
        }

        /// <summary>
        /// Counter behind automatic overlay IDs. It is incremented before use, so the first ID is
        /// 1.
        /// </summary>
        int overlayNo = 0;

        public Global.IOverlay OverlayCreateGraphical(int x, int y, int slot, bool transparent)
        {
            return NotImplemented.ReturnGeneric<Global.IOverlay>("OverlayCreateGraphical");
        }

        public Global.IOverlay OverlayCreateTextual(int x, int y, int width, string fontType, int color, string text)
        {
            return OverlayCreateTextual(x, y, width, fontType, color, text, CreateOverlayID());
        }

        /// <summary>
        /// Creates an overlay, or updates the one with this ID in place, so repeated calls with one
        /// ID move and re-text a single overlay. ChangeRoom2 clears all overlays on a room change.
        /// </summary>
        public Global.IOverlay OverlayCreateTextual(int x, int y, int width, string fontType, int color, string text, string overlayID)
        {
            Overlay o = Overlays.FirstOrDefault(ov => ov.ID == overlayID);
            if (o == null)
            {
                o = new Overlay(x, y, width, fontType, color, text, overlayID);
                Overlays.Add(o);
            }
            else
            {
                o.X = x;
                o.Y = y;
                o.Width = width;
                o.SetText(width, fontType, color, text);
            }
            return o;
        }

        private string CreateOverlayID()
        {
            overlayNo++;
            return overlayNo.ToString();
        }

        /// <summary>
        /// The music ID is music followed by the number, loaded and then played looping at full
        /// call volume.
        /// </summary>
        public void PlayMusic(int musicNumber)
        {
            float volume = 1;
            bool loop = true;
            string musicID = "music" + musicNumber;
            GR.LoadMusic(musicID);
            GR.PlayMusic(musicID, volume, loop);
            NotImplemented.ReturnVoid("PlayMusic(TODO: Use SetMusicRepeat value)", true);
        }

        public void SetMusicRepeat(int repeat)
        {
            NotImplemented.ReturnVoid("SetMusicRepeat");
        }

        /// <summary>
        /// Stores 0 to 100 as 0 to 1, e.g. 50 gives 0.5. MediaPlayer's volume is only recomputed in
        /// PlayMusic, so the playing song changes on its next PlayMusic call.
        /// </summary>
        public void SetMusicMasterVolume(int volume)
        {
            float music_volume = volume / 100f;
            GR.ChangeMusicVolume(music_volume);
        }

        public void SetMusicVolume(int volume)
        {
            NotImplemented.ReturnVoid("SetMusicVolume");
        }

        /// <summary>
        /// Stores 0 to 100 as 0 to 1. It affects sounds started afterwards through PlaySound.
        /// </summary>
        public void SetSoundVolume(int volume)
        {
            GC.MasterSoundVolume = volume / 100f;
        }
        #endregion

        #region Conversion helpers
        public static Color GetColourFromInt(int agsColourNumber)
        {
            return GetRGBFromHiColour(agsColourNumber);
        }

        /// <summary>
        /// Splits the number into fields of 5, 6 and 5 bits for red, green and blue. The 6-bit
        /// green is halved, and each part is multiplied by 8, e.g. 65535 gives 248 for every
        /// channel.
        /// </summary>
        private static Color GetRGBFromHiColour(int rawColour)
        {
            float red = (rawColour >> 11) % 32;
            float green = (rawColour >> 5) % 64 / 2;
            float blue = rawColour % 32;

            red *= 8;
            green *= 8;
            blue *= 8;

            return Color.FromNonPremultiplied((byte)red, (byte)green, (byte)blue, 255);
        }

        /// <summary>
        /// Rounds to the nearest byte, with halves going to even, and clamps, e.g. 50 gives 127.5,
        /// which rounds to 128, and 100 gives 255.
        /// </summary>
        public static byte Scale100to255(int initVal)
        {
            float localVal = initVal * 255f;
            localVal /= 100f;
            localVal = (float)Math.Round(localVal);
            if (localVal > 255)
                localVal = 255;
            if (localVal < 0)
                localVal = 0;
            return (byte)localVal;
        }

        /// <summary>
        /// Divides by 256 and truncates, so 255 gives 99 and 128 gives 50.
        /// </summary>
        public static int Scale255to100(byte initVal)
        {
            float localVal = initVal * 100f;
            localVal /= 256f;
            if (localVal > 100)
                localVal = 100;
            if (localVal < 0)
                localVal = 0;
            return (int)localVal;
        }

        /// <summary>
        /// Script coordinates are doubled only when half-size coordinates are on.
        /// </summary>
        public static int AdjustCoordinateUp(int coord)
        {
            if (!XNAGame.GS.useHalfSizeCoords)
                return coord;

            return coord * 2;
        }

        /// <summary>
        /// Integer division truncates toward zero, e.g. -201 gives -100.
        /// </summary>
        public static int AdjustCoordinateDown(int coord)
        {
            if (!XNAGame.GS.useHalfSizeCoords)
                return coord;

            return coord / 2;
        }
        #endregion
    }
}
