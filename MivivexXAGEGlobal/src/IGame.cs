namespace Mivivex.XAGE.Global
{
    // Interface representing global game settings and variables.
    public interface IGame
    {
        int CharacterCount { get; }
        int DialogCount { get; }
        string FileName { get; }
        int FontCount { get; }
        string[] GlobalMessages { get; }
        string[] GlobalStrings { get; }
        int GUICount { get; }
        /// <summary>
        /// Milliseconds during which user input is ignored after text times out.
        /// </summary>
        int IgnoreUserInputAfterTextTimeoutMs { get; set; }
        bool InSkippableCutscene { get; }
        int InventoryItemCount { get; }
        /// <summary>
        /// Milliseconds that text stays shown at minimum.
        /// </summary>
        int MinimumTextDisplayTimeMs {get; set;}
        int MouseCursorCount { get; }
        string Name { get; set; }
        int NormalFont { get; set; }
        bool SkippingCutscene { get; }
        int SpeechFont { get; set; }
        /// <summary>
        /// Indexed by sprite number.
        /// </summary>
        int[] SpriteHeight { get; }
        int[] SpriteWidth { get; }
        int TextReadingSpeed { get; set; }
        string TranslationFilename { get; }
        bool UseNativeCoordinates { get; }
        int ViewCount{ get; }

        // Change the language translation of the game at runtime.
        // newTranslationFileName = Sets the translation to the one specified by this file .
        bool ChangeTranslation(string newTranslationFileName);
        // Checks that a section will be executed only once.
        // Returns whether this function has called before so that at this time of calling the section will not execute again.
        bool DoOnceOnly(string token);
        // Retrieves the color number that corresponds to the specified RGB value.
        int GetColorFromRGB(int red, int green, int blue);
        /// <summary>
        /// Number of frames in the given loop of the given view.
        /// </summary>
        int GetFrameCountForLoop(int view, int loop);
        // Returns the name of the location at the given co-ordinates.
        // The AGS editor allows the developer to link a location to each character, object, hotspot, region, walkable area, or walk-behind.
        // When the player moves the mouse cursor over a location, the name defined will be displayed at the bottom of the game.
        // For example, "The Magic Book", "The Base Of The Tree", "Tree Trunk", "The Magic Foliage", "Path", "Tree House".
        // This function returns the name of the area for the player to write to a variable.
        string GetLocationName(int x, int y);
        /// <summary>
        /// Number of loops in the given view.
        /// </summary>
        int GetLoopCountForView(int view);
        // Returns the MOD pattern currently being played.
        int GetMODPattern();
        /// <summary>
        /// Whether the given loop carries on into the next loop of the view.
        /// </summary>
        bool GetRunNextSettingForLoop(int view, int loop);
        // Returns the description of the specified save slot.
        string GetSaveSlotDescription(int saveSlot);
        // Displays a prompt to the user, allowing them to enter a string.
        string InputBox(string prompt);
        // Stops playback of all sounds, including continuous/ambient sounds (default) or music (customizable).
        void StopSound(bool includeAmbientSounds = false);
    }
}
