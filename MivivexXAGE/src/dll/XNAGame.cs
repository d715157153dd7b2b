using System;
using System.Reflection;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Mivivex.XAGE.Global;

namespace Mivivex.XAGE.dll
{
    /// <summary>
    /// The host game. The constructor loads the settings, sizes the window and adds the screen
    /// manager; the first screen is added in LoadContent, once the graphics device and the screen
    /// manager's content exist, because the Game1 constructor already rescales the window.
    /// </summary>
    public class XNAGame : Game
    {
        /// <summary>
        /// The kind of content a Game1 screen plays; each has its own folder under Code\ and its
        /// own screen size in GameSettings.
        /// </summary>
        public enum GCType
        {
            Intro,
            Menu,
            Tutorial,
            Game,
            Credits
        }

        /// <summary>
        /// Engine version. Game1 shows a version mismatch when the version attribute of the loaded
        /// GameContent differs.
        /// </summary>
        public static float version = 1.0f;

        public static XNAGame XnaGameRef;
        public static ScriptDelegates ScriptDelegates;
        public static GameSettings GS;
        /// <summary>
        /// The folder that holds Content/.
        /// </summary>
        public static string TitleLocation;
        public static GraphicsDeviceManager graphics;
        public static bool DebuggingAllowed;

        /// <summary>
        /// Serializer caches filled by Loader.GetXmlSerializer.
        /// </summary>
        public static XmlSerializer xmlSerializerGameSettings;
        public static XmlSerializer xmlSerializerGameContent;
        public static XmlSerializer xmlSerializerScriptArray;
        public static XmlSerializer xmlSerializerConversationArray;

        public ScreenManager screenManager;
        /// <summary>
        /// The player last chosen in a menu; a new game screen takes it as its controlling player.
        /// </summary>
        public PlayerIndex? ControllingPlayerBackup;

        /// <summary>
        /// The touch panel's internal entry for a touch event (id, state, position, isMouse).
        /// MonoGame's DesktopGL platform never passes the mouse to it, so EnableMouseTouchPoint and
        /// EnableMouseGestures alone do nothing there; Update feeds the left button in instead.
        /// </summary>
        private static Action<int, TouchLocationState, Vector2, bool> addTouchEvent =
            (Action<int, TouchLocationState, Vector2, bool>)typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.NonPublic | BindingFlags.Static, null,
                new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2), typeof(bool) }, null)?.CreateDelegate(typeof(Action<int, TouchLocationState, Vector2, bool>));
        private MouseState lastMouse;

        /// <summary>
        /// MonoGame's queue of graphics work that other threads hand to the game's thread and wait
        /// on (a script thread that loads a texture, for one).
        /// </summary>
        private static readonly Type gameThreadWork = typeof(Game).Assembly.GetType("Microsoft.Xna.Framework.Threading");
        private static readonly Func<bool> onGameThread = (Func<bool>)gameThreadWork.GetMethod("IsOnUIThread", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).CreateDelegate(typeof(Func<bool>));
        private static readonly Action runGameThreadWork = (Action)gameThreadWork.GetMethod("Run", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).CreateDelegate(typeof(Action));

        public XNAGame(ScriptDelegates scriptDelegates)
        {
            XnaGameRef = this;
            ScriptDelegates = scriptDelegates;
            graphics = new GraphicsDeviceManager(this);
            TitleLocation = AppContext.BaseDirectory;

            // Game1's constructor reads GS, so it must exist before any screen is built.
            GS = (GameSettings)Loader.LoadXML<GameSettings>("", Loader.filenameGS);
            if (GS == null)
                GS = new GameSettings();

            graphics.PreferredBackBufferWidth = GS.screenWidth;
            graphics.PreferredBackBufferHeight = GS.screenHeight;
            Window.Title = GS.gameID;
            // The engine draws no cursor of its own, so the system pointer shows where the mouse is.
            IsMouseVisible = true;

            screenManager = new ScreenManager(this);
            Components.Add(screenManager);
        }

        protected override void Initialize()
        {
            // Game1 reads clicks only from these gestures; on the desktop the mouse produces them.
            TouchPanel.EnabledGestures = GestureType.Tap | GestureType.DoubleTap | GestureType.DragComplete;
            TouchPanel.EnableMouseTouchPoint = true;
            TouchPanel.EnableMouseGestures = true;

            // Initializes the screen manager, which loads its content, then calls LoadContent.
            base.Initialize();
        }

        protected override void LoadContent()
        {
            OffWeGo();
        }

        protected override void Update(GameTime gameTime)
        {
            MouseState mouse = Mouse.GetState();
            if (addTouchEvent != null)
            {
                Vector2 position = mouse.Position.ToVector2();
                if (mouse.LeftButton == ButtonState.Pressed && lastMouse.LeftButton == ButtonState.Released)
                    addTouchEvent(0, TouchLocationState.Pressed, position, true);
                else if (mouse.LeftButton == ButtonState.Pressed && mouse.Position != lastMouse.Position)
                    addTouchEvent(0, TouchLocationState.Moved, position, true);
                else if (mouse.LeftButton == ButtonState.Released && lastMouse.LeftButton == ButtonState.Pressed)
                    addTouchEvent(0, TouchLocationState.Released, position, true);
            }
            lastMouse = mouse;

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            base.Draw(gameTime);
        }

        /// <summary>
        /// Adds the first screen: the intro, menu or tutorial content when the settings ask for
        /// it, otherwise the game itself.
        /// </summary>
        public void OffWeGo()
        {
            if (GS.useIntro)
                screenManager.AddScreen(new TransitionScreen(GCType.Intro, false), ControllingPlayerBackup);
            else if (GS.useMenu)
                screenManager.AddScreen(new TransitionScreen(GCType.Menu, false), ControllingPlayerBackup);
            else if (GS.useTutorial)
                screenManager.AddScreen(new TransitionScreen(GCType.Tutorial, false), ControllingPlayerBackup);
            else
                screenManager.AddScreen(new Game1("Game.xml", GCType.Game, false), ControllingPlayerBackup);
        }

        /// <summary>
        /// Runs that queue when called on the game's thread, which does so while it waits for a
        /// script, or neither could go on.
        /// </summary>
        internal static void RunGameThreadWork()
        {
            if (onGameThread())
                runGameThreadWork();
        }

        public void ApplyGraphicalChanges()
        {
            graphics.ApplyChanges();
        }

        /// <summary>
        /// Pixel art: point sampling, so scaled sprites keep hard edges.
        /// </summary>
        public static void SpriteBatchBegin(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.None, RasterizerState.CullNone);
        }
    }
}
