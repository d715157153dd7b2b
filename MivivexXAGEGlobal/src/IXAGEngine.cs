using System;
namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// This is the base declaration of the XAGEngine interface modelled on the
    /// Adventure Game Studio API Reference.
    /// </summary>
    public interface IXAGEngine
    {
        /// <value>
        /// Array holding all the objects visible in the current room.
        /// </value>
        IObject[] ObjectsInRoom { get; }

        /// <value>
        /// Array holding all the regions in the current room.
        /// </value>
        IRegion[] RegionsInRoom { get; }

        /// <value>
        /// Gives access to the player character.
        /// The function does not allow for a parameter to be passed to select the player character,
        /// this means that other characters cannot be selected as the player character using this function.
        /// The player character can be changed using SetAsPlayer().
        /// </value>
        ICharacter player { get; }

        /// <value>
        /// Gives access to all of the mouse functions that AGS provides.
        /// </value>
        IMouse AGSMouse { get; }
        /// <summary>
        /// Engine-wide system, game and current-room state.
        /// </summary>
        ISystem AGSSystem { get; }
        IGame AGSGame { get; }
        IRoom CurrentRoom { get; }

        /// <summary>
        /// Returns a pseudo random number.
        /// </summary>
        /// <returns>A pseudo random number.></returns>
        /// <param name="max">Max value of the returned number.</param>
        int Random(int max);
        /// <summary>
        /// Plays a sound.
        /// The sound may have been originally imported in the editor as a sound resource, for example via a WAV or MIDI file,
        /// or via a sound program such as SAGE or Creative Music Composer of a MOD, S3M, XM or IT module.
        /// </summary>
        /// <param name="soundNo">Sound no.</param>
        void PlaySound(int soundNo);
        /// <summary>
        /// Changes the room's background to the frame corresponding to the specified value.
        /// </summary>
        /// <param name="frameNo">Frame no.</param>
        void SetBackgroundFrame(int frameNo);
        /// <summary>
        /// This function restarts the game from the very beginning.
        /// It will clear all global variables, such as Game.GlobalInts and Game.GlobalScripts.
        /// </summary>
        void RestartGame();
        /// <summary>
        /// This function determines if the game is currently paused,
        /// whether it be due to the Player having called Game.PauseGame() or if it has been manually paused via the in-game interface.
        /// <returns>Returns 1 if the game is paused, 0 otherwise.</returns>
        /// </summary>
        int IsGamePaused();
        /// <summary>
        /// This function is used to toggle the game display mode between full-screen and windowed.
        /// </summary>
        void ToggleFullScreen();
        /// <summary>
        /// The display style, fullscreen and floor setters may take effect only after
        /// ApplyGraphicalChanges.
        /// </summary>
        DisplayStyle GetDisplayStyle();
        void SetDisplayStyle(DisplayStyle displayStyle);
        bool GetFullScreen();
        void SetFullScreen(bool fullScreen);
        void ApplyGraphicalChanges();
        void SetFloor(int floorNumber);
        /// <value>
        /// The kind of input the user is currently using.
        /// </value>
        UserInputType CurrentInputType { get; }
        /// <summary>
        /// Formats a string in the AGS manner with up to five arguments.
        /// </summary>
        string FormatStringAGS(string format, object arg1 = null, object arg2 = null, object arg3 = null, object arg4 = null, object arg5 = null);
        /// <summary>
        /// length is counted in game cycles.
        /// </summary>
        void Wait(int length);
        void FadeIn(int speed);
        void FadeOut(int speed);
        /// <summary>
        /// Parameters are in the order of the AGS PlayAmbientSound call.
        /// </summary>
        void PlayAmbientSound(int channel, int sound, int volume, int x, int y);
        /// <summary>
        /// Runs the click as if the player clicked at x, y in the given cursor mode; adjustCoords
        /// says whether to convert the coordinates.
        /// </summary>
        void ProcessClick(int x, int y, int cursorModeEnum, bool adjustCoords);
        void Display(string message);
        void DisplayAt(int x, int y, int width, string message);
        void DisplayAtY(int y, string message);
        /// <summary>
        /// Displays a message from the global message list at the center of the screen,
        /// auto-shifting text upwards if it overlaps the screen borders.
        /// </summary>
        /// <param name="messageNumber">Message number.</param>
        void DisplayMessage(int messageNumber);
        /// <summary>
        /// Like DisplayMessage, but placed at the given y.
        /// </summary>
        void DisplayMessageAtY(int messageNumber, int y);
        void DisplayTopBar(int y, int textColor, int backColor, string title, string text);
        void DisplayMessageBar(int y, int textColor, int backColor, string title, int message);
        /// <summary>
        /// Returns the given room to its starting state.
        /// </summary>
        void ResetRoom(int roomNumber);
        /// <summary>
        /// Returns the number of times the player has previously visited the specified room.
        /// </summary>
        /// <returns>The times the player has been in room.</returns>
        /// <param name="roomNumber">Room number.</param>
        int HasPlayerBeenInRoom(int roomNumber);
        /// <summary>
        /// Stops the game and shows the given message.
        /// </summary>
        void AbortGame(string message);
        /// <summary>
        /// Shuts down the game engine, after requesting user confirmation.
        /// </summary>
        /// <param name="promptUser">If this is set to 0, the player will be asked whether they wish to quit, otherwise the game will terminate immediately.</param>
        void QuitGame(int promptUser);
        /// <summary>
        /// Game cycles per second; Wait, timers and animation delays count in these cycles.
        /// </summary>
        void SetGameSpeed(int framesPerSecond);
        int GetGameSpeed();
        /// <summary>
        /// Returns an int, in the manner of the AGS call.
        /// </summary>
        int SetGameOption(int option, int value);
        int GetGameOption(int option);
        void Debug(int command, int data);
        void CallRoomScript(int value);
        string GetTranslation(string originalText);
        /// <summary>
        /// Tests whether the specified translation is available.
        /// <returns>Returns false (0) if not available, or true (non-0) if the translation file was found.</returns>
        /// </summary>
        int IsTranslationAvailable();
        /// <summary>
        /// Displays the standard restore-game dialog, and restores a game state exactly as it was when it was saved.
        /// </summary>
        void RestoreGameDialog();
        void SaveGameDialog();
        /// <summary>
        /// Saves to the given slot with the description shown in save lists.
        /// </summary>
        void SaveGameSlot(int slot, string description);
        /// <summary>
        /// Restores the specified saved game.
        /// </summary>
        /// <param name="slot">Slot.</param>
        void RestoreGameSlot(int slot);
        void DeleteSaveSlot(int slot);
        /// <summary>
        /// Sets the point in the game to which the player will automatically restart should they lose the game or request a restart.
        /// </summary>
        void SetRestartPoint();
        /// <summary>
        /// Tells which kind of thing, if any, lies at the point; LocationType.eLocationNothing when
        /// none.
        /// </summary>
        LocationType GetLocationType(int x, int y);
        IInventoryItem GetInventoryAtScreenXY(int x, int y);
        IObject GetObjectAtScreenXY(int x, int y);
        /// <summary>
        /// Returns the walkable area value for the given screen coordinates.
        /// </summary>
        /// <returns>The walkable area value for the given screen coordinates.</returns>
        /// <param name="screenX">Screen x.</param>
        /// <param name="screenY">Screen y.</param>
        int GetWalkableAreaAt(int screenX, int screenY);
        int GetScalingAt(int x, int y);
        /// <summary>
        /// Gets the room property. See the manual for a complete list of room properties.
        /// </summary>
        /// <returns>The room property.</returns>
        /// <param name="property">Property.</param>
        int GetRoomProperty(string property);
        /// <summary>
        /// Locks the viewport at x, y until ReleaseViewport gives control back to automatic
        /// scrolling.
        /// </summary>
        void SetViewport(int x, int y);
        void ReleaseViewport();
        int GetViewportX();
        int GetViewportY();
        //
        // Graphical variables
        //
        int GetGraphicalVariable(string variableName);
        /// <summary>
        /// Counterpart of GetGraphicalVariable, by name.
        /// </summary>
        void SetGraphicalVariable(string variableName, int value);
        void DisableInterface();
        void EnableInterface();
        /// <summary>
        /// Integer pseudo-boolean, like the other Is* calls on this interface.
        /// </summary>
        int IsInterfaceEnabled();
        /// <summary>
        /// Rotates palette entries from start to end.
        /// </summary>
        void CyclePalette(int start, int end);
        void SetPalRGB(int slot, int r, int g, int b);
        void UpdatePalette();
        void TintScreen(int red, int green, int blue);
        void SetAmbientTint(int red, int green, int blue, int saturation, int luminance);
        /// <summary>
        /// Returns the current index number of the displayed frame of the background image.
        /// </summary>
        /// <returns>The background frame.</returns>
        int GetBackgroundFrame();
        void ShakeScreen(int amount);
        void ShakeScreenBackground(int delay, int amount, int length);
        /// <summary>
        /// Sets the style used to transition out to the next screen.
        /// </summary>
        /// <param name="transitionStyle">Transition style.</param>
        void SetScreenTransition(TransitionStyle transitionStyle);
        /// <summary>
        /// Applies only to the next transition, unlike SetScreenTransition.
        /// </summary>
        void SetNextScreenTransition(TransitionStyle transitionStyle);
        /// <summary>
        /// Specify the colour that a fade operation will use.
        /// Use this function before any transition happens to ensure that a fade process will have the colour you want.
        /// </summary>
        /// <param name="red">Red.</param>
        /// <param name="blue">Blue.</param>
        /// <param name="green">Green.</param>
        void SetFadeColor(int red, int green, int blue);
        /// <summary>
        /// Returns whether the default interaction for the given cursor mode is available
        /// at the specified screen coordinates
        /// </summary>
        /// <returns got="0">If no interaction exists for that location and cursor mode.</returns>
        /// <returns got="1">If an interaction was found.</returns>
        /// <param name="x">Screen X.</param>
        /// <param name="y">Screen Y.</param>
        /// <param name="CursorMode">Cursor mode to check for.</param>
        int IsInteractionAvailable(int x, int y, string CursorMode);
        void RemoveWalkableArea(int area);
        void RestoreWalkableArea(int area);
        void SetAreaScaling(int area, int min, int max);
        void DisableGroundLevelAreas(int disableTints);
        void EnableGroundLevelAreas();
        /// <summary>
        /// Sets the baseline of the given walk-behind area.
        /// </summary>
        void SetWalkBehindBase(int area, int baseline);
        void PlayFlic(int flcNumber, int options);
        /// <summary>
        /// Plays the specified video.
        /// </summary>
        /// <param name="filename">Filename.</param>
        /// <param name="videoSkipStyle">Video skip style.</param>
        /// <param name="flags">Flags.</param>
        void PlayVideo(string filename, VideoSkipStyle videoSkipStyle, int flags);
        /// <summary>
        /// This function determines if the current game was distributed with voice-over speech.
        /// </summary>
        /// <returns>Returns 0 (FALSE) if the game contains no voice-over data.</returns>
        /// <returns>Nonzero(TRUE) if voice-over is available.</returns>
        int IsVoxAvailable();
        void SetSpeechVolume(int volume);
        /// <summary>
        /// This function determines if the current game was distributed with music track voice-over speech,
        /// stored as a speech.vox file.
        /// </summary>
        /// <returns>0 (FALSE) if the game contains no music voice-over data.</returns>
        /// <returns>Nonzero (TRUE) if music voice-over is available.</returns>
        int IsMusicVoxAvailable();
        /// <summary>
        /// Saves a screenshot of the current game to disk.
        /// </summary>
        /// <returns>An integer pseudo-boolean value.</returns>
        /// <param name="filename">The name of the image file.</param>
        int SaveScreenShot(string filename);
        /// <summary>
        /// Stops gameplay as if a non-blocking interface had been turned on,
        /// including Animated Backgrounds, Animated Objects, FullScreen movies, and MOD music.
        /// </summary>
        void PauseGame();
        /// <summary>
        /// Resumes gameplay after an earlier PauseGame() call.
        /// </summary>
        void UnPauseGame();
        /// <summary>
        /// Waits for a keypress during a specified number of game cycles.
        /// <param name="waitLoops">Waits for a keypress during a specified number of game cycles.</param>
        /// <returns>Returns an integer pseudo-boolean value. If a key is pressed, it returns nonzero(TRUE); otherwise it returns 0(FALSE)</returns>
        /// </summary>
        int WaitKey(int waitLoops);
        /// <summary>
        /// Waits for a key or mouse press during a specified number of game cycles.
        /// </summary>
        /// <param name="waitLoops">The number of game cycles to wait.</param>
        int WaitMouseKey(int waitLoops);
        /// <summary>
        /// Reads the current key state without waiting, unlike WaitKey.
        /// </summary>
        bool IsKeyPressed(eKeyCode eKeyCode);
        /// <summary>
        /// Global ints are indexed by number and cleared by RestartGame.
        /// </summary>
        void SetGlobalInt(int globalInt, int value);
        int GetGlobalInt(int globalInt);
        void FlipScreen(int way);
        void SkipUntilCharacterStops(int CHARID);
        void StartCutscene(CutsceneSkipType cutSceneSkipType);
        /// <summary>
        /// Counterpart of StartCutscene; returns an int result.
        /// </summary>
        int EndCutscene();
        /// <summary>
        /// Stops the current event from being passed on to further handlers.
        /// </summary>
        void ClaimEvent();
        void SetTextWindowGUI(int gui);
        /// <summary>
        /// Retrieves the width of the specified text using the specified font.
        /// </summary>
        /// <param name="text">The text to measure.</param>
        /// <param name="fontType">The specified font.</param>
        int GetTextWidth(string text, string fontType);
        /// <summary>
        /// Gets the pixel height of the given text with the given width of drawing space and the font given.
        /// </summary>
        /// <param name="text">The text to meausre.</param>
        /// <param name="fontType">The specified font.</param>
        /// <param name="width">The specified width for the drawing space.</param>
        int GetTextHeight(string text, string fontType, int width);
        /// <summary>
        /// Adds points to the player's score.
        /// </summary>
        void GiveScore(int points);
        void UpdateInventory();
        /// <summary>
        /// This function stops any currently running normal Dialog.
        /// </summary>
        void StopDialog();
        /// <summary>
        /// Takes integer IDs for the two things compared.
        /// </summary>
        int AreThingsOverlapping(int thing1, int thing2);
        void SetVoiceMode(eVoiceMode eVoiceMode);
        void SetSkipSpeech(int skipFlag);
        void SetSpeechStyle(eSpeechStyle eSpeechStyle);
        /// <summary>
        /// timeout is counted in game cycles; IsTimerExpired checks the same timerID.
        /// </summary>
        void SetTimer(int timerID, int timeout);
        bool IsTimerExpired(int timerID);
        /// <summary>
        /// mode is an int; its meaning is not shown here.
        /// </summary>
        void SetMultitaskingMode(int mode);
        /// <summary>
        /// Converts a floating point number to an integer, rounding as specified.
        /// </summary>
        /// <param name="value">The floating point number.</param>
        /// <param name="roundDirection">The direction to round toward (nearest, down, up)</param>
        int FloatToInt(float value, RoundDirection roundDirection = RoundDirection.eRoundDown);
        /// <summary>
        /// Converts a double to an integer, rounding as specified.
        /// </summary>
        /// <param name="value">The double number.</param>
        /// <param name="roundDirection">The direction to round toward (nearest, down, up)</param>
        int DoubleToInt(double value, RoundDirection roundDirection = RoundDirection.eRoundDown);
        /// <summary>
        /// Converts an integer to a floating point number.
        /// This converts a value from an internal int to its corresponding float,
        /// so that it can be used in floating-point expressions.
        /// </summary>
        /// <param name="value">The integer to convert.</param>
        float IntToFloat(int value);
        /// <summary>
        /// Returns to the previously shown dialog.
        /// </summary>
        void GotoPreviousDialog();
        /// <summary>
        /// Creates a new graphical overlay, on top of the existing background and all characters, objects and regions.
        /// </summary>
        /// <param name="x">Screen X.</param>
        /// <param name="y">Screen Y.</param>
        /// <param name="slot">The index of a sprite (image/animation) to use in the graphics cache.</param>
        /// <param name="transparent">Enables or disables overlay background transparency.</param>
        IOverlay OverlayCreateGraphical(int x, int y, int slot, bool transparent);
        /// <summary>
        /// Creates a new text overlay, on top of the existing background and all characters, objects and regions.
        /// </summary>
        /// <param name="x">Screen X.</param>
        /// <param name="y">Screen Y.</param>
        /// <param name="width">The pixel width.</param>
        /// <param name="fontType">The index of a valid font in the game.</param>
        /// <param name="color">The palette index of the desired color, or a color number from 0 to 255.</param>
        /// <param name="text">The initial text.</param>
        IOverlay OverlayCreateTextual(int x, int y, int width, string fontType, int color, string text);
        /// <summary>
        /// Same as non-ID version except with an overlay ID which can be used in the returned interface.
        /// </summary>
        IOverlay OverlayCreateTextual(int x, int y, int width, string fontType, int color, string text, string overlayID);
        //
        // Music
        //
        /// <summary>
        /// Starts playing music track data as a looping background score.
        /// The music track must first be imported as a music resource with the AGS editor.
        /// Scripts can play only one tune at a time. Use this function before playing a tune.
        /// </summary>
        /// <param name="musicNumber">1-relative index of music resource to play.</param>
        void PlayMusic(int musicNumber);
        /// <summary>
        /// Immediately stops any music tune playback.
        /// </summary>
        void StopMusic();
        /// <summary>
        /// Enables or disables background music looping.
        /// </summary>
        /// <param name="repeat">Nonzero (true) to enable music loop. 0 (false) to disable loop. File will continue to play if looping is disabled at the end of the track.</param>
        void SetMusicRepeat(int repeat);
        /// <summary>
        /// Sets an overall volume limit for music playback.
        /// </summary>
        /// <param name="volume">0 - 100.</param>
        void SetMusicMasterVolume(int volume);
        /// <summary>
        /// Sets the current volume of currently playing music.
        /// The volume level is subject to limiting by SetMusicMasterVolume.
        /// Different music tracks may be encoded at slightly different volume levels,
        /// so this function can be useful if a track is much louder or softer than the other tracks.
        /// </summary>
        /// <param name="volume">0 - 100.</param>
        void SetMusicVolume(int volume);
        /// <summary>
        /// Sets the current volume of all sound. This is mostly useful for when an external multimedia file is playing,
        /// and has no soundtrack. However it does also affect sound or music that are playing,
        /// subject to limiting by the MP3MasterVolume.
        /// </summary>
        /// <param name="volume">0 - 100. The default sound setting for AGS video files is 60.</param>
        void SetSoundVolume(int volume);
    }
}
