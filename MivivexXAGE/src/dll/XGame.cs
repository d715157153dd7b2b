/*
 * Adapts the engine's state to the IGame interface that game scripts call. It holds only the
 * content, settings and screen it was built with, and each member reads them when called, so
 * nothing is cached and counts reflect rooms, GUIs and fonts as they stand at that moment.
 * Writable members, such as Name, write straight into the shared settings object. Unsupported
 * members each pass their own member name to NotImplemented, so a report says which IGame member a
 * script reached.
 */
using Mivivex.XAGE.Global;

namespace Mivivex.XAGE.dll
{
    /// <summary>
    /// The game as the scripts see it (IGame). Members answer from the engine's content and
    /// settings; those the engine has no counterpart for are reported through NotImplemented.
    /// </summary>
    public class XGame : IGame
    {
        /// <summary>
        /// Stored exactly as passed in; no member reassigns them after construction.
        /// </summary>
        private GameContent gameContent;
        private GameSettings gameSettings;
        private Game1 game;

        public XGame(GameContent gameContent, GameSettings gameSettings, Game1 game)
        {
            this.gameContent = gameContent;
            this.gameSettings = gameSettings;
            this.game = game;
        }

        /// <summary>
        /// Counts GLOBAL objects the way Game1 splits them: characters, and everything else as
        /// inventory items.
        /// </summary>
        private int CountGlobal(bool characters)
        {
            int count = 0;
            // The GLOBAL room is looked up again on every read. Each object lands in exactly one
            // of the two counts: with 3 characters and 5 other objects, CharacterCount is 3 and
            // InventoryItemCount is 5.
            foreach (GObject o in gameContent.GETRoom("GLOBAL").Objects)
                if (o.isCharacter == characters)
                    count++;
            return count;
        }

        public int CharacterCount { get { return CountGlobal(true); } }

        public int InventoryItemCount { get { return CountGlobal(false); } }

        /// <summary>
        /// Walks every room and every object on each read, summing conversation arrays: two objects
        /// holding 2 and 1 conversations give 3.
        /// </summary>
        public int DialogCount
        {
            get
            {
                int count = 0;
                foreach (Room room in gameContent.Rooms)
                    foreach (GObject o in room.Objects)
                        count += o.Conversations.Length;
                return count;
            }
        }

        public int GUICount { get { return gameContent.GUIs.Count; } }

        /// <summary>
        /// Counts the fonts loaded on this Game1 screen, not those in the content file.
        /// </summary>
        public int FontCount { get { return game.allFonts.Fonts.Length; } }

        /// <summary>
        /// A static on Game1, so it names the last file loaded, whichever screen loaded it.
        /// </summary>
        public string FileName { get { return Game1.LoadFileName; } }

        public string Name
        {
            get { return gameSettings.gameID; }
            // The window title is set from gameID only in XNAGame's constructor, so renaming here
            // does not change it.
            set { gameSettings.gameID = value; }
        }

        /// <summary>
        /// Only the player-active cutscene status counts; any other status reads as false.
        /// </summary>
        public bool InSkippableCutscene { get { return gameContent.cutSceneStatus == GameContent.cStatusCutScenePlayerActive; } }

        /// <summary>
        /// Read straight from the content flag, so it reports a skip already under way rather than
        /// starting one.
        /// </summary>
        public bool SkippingCutscene { get { return gameContent.cutSceneSkip; } }

        public string[] GlobalMessages { get { return NotImplemented.ReturnGeneric<string[]>("GlobalMessages"); } }

        public string[] GlobalStrings { get { return NotImplemented.ReturnGeneric<string[]>("GlobalStrings"); } }

        public int IgnoreUserInputAfterTextTimeoutMs
        {
            get { return NotImplemented.ReturnInt("IgnoreUserInputAfterTextTimeoutMs"); }
            set { NotImplemented.ReturnVoid("IgnoreUserInputAfterTextTimeoutMs"); }
        }

        public int MinimumTextDisplayTimeMs
        {
            get { return NotImplemented.ReturnInt("MinimumTextDisplayTimeMs"); }
            set { NotImplemented.ReturnVoid("MinimumTextDisplayTimeMs"); }
        }

        public int MouseCursorCount { get { return NotImplemented.ReturnInt("MouseCursorCount"); } }

        public int NormalFont
        {
            get { return NotImplemented.ReturnInt("NormalFont"); }
            set { NotImplemented.ReturnVoid("NormalFont"); }
        }

        public int SpeechFont
        {
            get { return NotImplemented.ReturnInt("SpeechFont"); }
            set { NotImplemented.ReturnVoid("SpeechFont"); }
        }

        public int[] SpriteHeight { get { return NotImplemented.ReturnGeneric<int[]>("SpriteHeight"); } }

        public int[] SpriteWidth { get { return NotImplemented.ReturnGeneric<int[]>("SpriteWidth"); } }

        public int TextReadingSpeed
        {
            get { return NotImplemented.ReturnInt("TextReadingSpeed"); }
            set { NotImplemented.ReturnVoid("TextReadingSpeed"); }
        }

        public string TranslationFilename { get { return NotImplemented.ReturnString("TranslationFilename"); } }

        public bool UseNativeCoordinates { get { return NotImplemented.ReturnBool("UseNativeCoordinates"); } }

        public int ViewCount { get { return NotImplemented.ReturnInt("ViewCount"); } }

        public bool ChangeTranslation(string newTranslationFileName)
        {
            return NotImplemented.ReturnBool("ChangeTranslation");
        }

        public bool DoOnceOnly(string token)
        {
            return gameContent.DoOnce(token);
        }

        public int GetColorFromRGB(int red, int green, int blue)
        {
            return NotImplemented.ReturnInt("GetColorFromRGB");
        }

        public int GetFrameCountForLoop(int view, int loop)
        {
            return NotImplemented.ReturnInt("GetFrameCountForLoop");
        }

        /// <summary>
        /// The name of the character, object or hotspot under the screen point, or empty.
        /// </summary>
        public string GetLocationName(int x, int y)
        {
            // A hit that is not a GObject is treated like no hit, so both return an empty string.
            GObject location = game.GetObjectAtScreenXY(x, y) as GObject;
            if (location == null)
                return string.Empty;
            return location.name;
        }

        public int GetLoopCountForView(int view)
        {
            return NotImplemented.ReturnInt("GetLoopCountForView");
        }

        public int GetMODPattern()
        {
            return NotImplemented.ReturnInt("GetMODPattern");
        }

        public bool GetRunNextSettingForLoop(int view, int loop)
        {
            return NotImplemented.ReturnBool("GetRunNextSettingForLoop");
        }

        /// <summary>
        /// The save ID the slot was saved under, or empty for an unused slot.
        /// </summary>
        public string GetSaveSlotDescription(int saveSlot)
        {
            // The slot number goes to SaveGameIO unchanged, and the text returned is the ID the
            // game was saved under.
            return SaveGameIO.GetSaveID(saveSlot);
        }

        public string InputBox(string prompt)
        {
            return NotImplemented.ReturnString("InputBox");
        }

        public void StopSound(bool includeAmbientSounds = false)
        {
            NotImplemented.ReturnVoid("StopSound");
        }
    }
}
