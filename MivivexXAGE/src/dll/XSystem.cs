using Mivivex.XAGE.Global;

namespace Mivivex.XAGE.dll
{
    /// <summary>
    /// The device as the scripts see it (ISystem). Sizes, version, volume and the windowed state
    /// come from the engine; the rest is reported through NotImplemented.
    /// </summary>
    public class XSystem : ISystem
    {
        private GameContent gameContent;
        private GameSettings gameSettings;
        private Game1 game;

        public XSystem(GameContent gameContent, GameSettings gameSettings, Game1 game)
        {
            this.gameContent = gameContent;
            this.gameSettings = gameSettings;
            this.game = game;
        }

        /// <summary>
        /// The back buffer, which Game1 sizes to the display or window.
        /// </summary>
        public int ScreenWidth { get { return XNAGame.graphics.PreferredBackBufferWidth; } }

        public int ScreenHeight { get { return XNAGame.graphics.PreferredBackBufferHeight; } }

        /// <summary>
        /// The game's own screen, in game pixels.
        /// </summary>
        public int ViewportWidth { get { return game.localScreenWidth; } }

        public int ViewportHeight { get { return game.localScreenHeight; } }

        public string Version { get { return XNAGame.version.ToString(); } }

        /// <summary>
        /// 0 to 100, over GameSettings.GlobalVolume (0 to 1).
        /// </summary>
        public int Volume
        {
            get { return (int)(gameSettings.GlobalVolume * 100); }
            set { gameSettings.GlobalVolume = value / 100f; }
        }

        public bool Windowed { get { return !XNAGame.graphics.IsFullScreen; } }

        public bool CapsLock { get { return NotImplemented.ReturnBool("CapsLock"); } }

        public int ColorDepth { get { return NotImplemented.ReturnInt("ColorDepth"); } }

        public int Gamma
        {
            get { return NotImplemented.ReturnInt("Gamma"); }
            set { NotImplemented.ReturnVoid("Gamma"); }
        }

        public bool HardwareAcceleration { get { return NotImplemented.ReturnBool("HardwareAcceleration"); } }

        public bool NumLock { get { return NotImplemented.ReturnBool("NumLock"); } }

        public eOperatingSystem OperatingSystem { get { return NotImplemented.ReturnGeneric<eOperatingSystem>("OperatingSystem"); } }

        public bool ScrollLock { get { return NotImplemented.ReturnBool("ScrollLock"); } }

        public bool SupportsGammaControl { get { return NotImplemented.ReturnBool("SupportsGammaControl"); } }

        public bool VSync
        {
            get { return NotImplemented.ReturnBool("VSync"); }
            set { NotImplemented.ReturnVoid("VSync"); }
        }
    }
}
