using System.IO;
using Microsoft.Xna.Framework;

namespace Mivivex.XAGE.dll
{
    /// <summary>
    /// Moves to the content of one GCType. It waits until the screens below have left, then
    /// starts Game1 on Code\Type\Type.xml. With xageTitle, or when that file does not exist, it
    /// opens the engine's start menu instead, so missing menu content cannot lead back here.
    /// </summary>
    public class TransitionScreen : GameScreen
    {
        private XNAGame.GCType type;
        private bool xageTitle;

        public TransitionScreen(XNAGame.GCType type, bool xageTitle)
        {
            this.type = type;
            this.xageTitle = xageTitle;
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            GameScreen[] screens = ScreenManager.GetScreens();
            if (screens.Length > 1)
            {
                foreach (GameScreen screen in screens)
                    if (screen != this)
                        screen.ExitScreen();
                return;
            }

            string section = type.ToString();
            bool contentExists = false;
            if (!xageTitle)
            {
                Stream stream = Loader.LoadStream("Code\\" + section + "\\" + section + ".xml", Loader.zipGameContentFilename);
                if (stream != null)
                {
                    contentExists = true;
                    stream.Close();
                }
            }

            ScreenManager.RemoveScreen(this);

            if (contentExists)
                ScreenManager.AddScreen(new Game1(section + ".xml", type, false), ControllingPlayer);
            else
                ScreenManager.AddScreen(new StartMenuScreen(), ControllingPlayer);
        }
    }
}
