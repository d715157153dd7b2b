namespace Mivivex.XAGE.Global
{
    // The character interface as defined by the Adventure Game Studio API Reference.
    // http://www.adventuregamestudio.co.uk/manual/ags16.htm#ags_s_character
    public interface ICharacter
    {
        // Screen x-coordinate of the character's feet.
        int x { get; set; }
        /// <summary>
        /// Screen y-coordinate of the character's feet, paired with x.
        /// </summary>
        int y { get; set; }
        // Enables manual scaling of the character
        bool ManualScaling { get; set; }
        int Scaling { get; set; }
        IInventoryItem ActiveInventory { get; set; }
        // Check if a character's standard animation is playing, or
        // has completed, and is in anticipation of some further action.
        // It is similar to Character.Moving, but should be used when
        // checking non-walking animations (for example, when a character's
        // speaking animation is running).
        bool Animating { get; }
        // Speed of playing the character's animations.
        // At its default setting of 5, the animation will play every fifth game cycle.
        // At its slowest setting of 100, the character's animation will play once every 20 game cycles.
        int AnimationSpeed { get; set; }
        int Baseline { get; set; }
        int BlinkInterval { get; set; }
        int BlinkView { get; set; }
        bool BlinkWhileThinking { get; set; }
        int BlockingHeight { get; set; }
        int BlockingWidth { get; set; }
        bool Clickable { get; set; }
        bool DiagonalLoops { get; set; }
        int Frame { get; set; }
        // Determines whether the character has a tint
        bool HasExplicitTint { get; }
        // ID corresponding to the character's position within the array of all characters in the game.
        int ID { get; }
        // Used for setting the character to the idle view.
        // The recommended approach for idle views is to call Character.SetIdleView().
        int IdleView { get; }
        bool IgnoreLighting { get; set; }
        bool IgnoreWalkbehinds { get; set; }
        // Array holding the quantities of the items in the character's inventory.
        int[] InventoryQuantity { get; set; }
        // Set or change the current view and loop of the player character.
        int Loop { get; set; }
        // Forces the player character's animation to synchronise with movement.
        // If the animation loop is not appropriate for the movement direction,
        // then the character will slide with his feet off the ground.
        // Must return to false before pending movements will take effect.
        bool MovementLinkedToAnimation { get; set; }
        // Check if the player character is already in the process of walking
        // to the given position, or if walking to its destination (or another queued destination) has "ground to a halt".
        bool Moving { get; }
        // Name assigned to the character in the editor.
        string Name { get; set; }
        // Idle animation (normal view) of the character. 
        int NormalView { get; }
        int PreviousRoom { get; }
        int Room { get; set; }
        // Move speed scales with scaling level.
        bool ScaleMoveSpeed { get; set; }
        bool ScaleVolume { get; set; }
        bool Solid { get; set; }
        // Check if the player character is currently displaying speech
        // so that it can be displayed at the correct distance below
        // the character. This function will return FALSE if
        // Script.BlocksVoice is True (such as in a cutscene).
        bool Speaking { get; }
        int SpeakingFrame { get; }
        int SpeechAnimationDelay { get; set; }
        int SpeechColor { get; set; }
        // Character's voice talking view
        int SpeechView { get; set; }
        int ThinkView { get; set; }
        // Whether the character is faded (0 = not faded, 100 = faded out).
        int Transparency { get; set; }
        bool TurnBeforeWalking { get; set; }
        // Current view of the character
        int View { get; }
        // The character's walk speed
        int WalkSpeedX { get; }
        int WalkSpeedY { get; }
        // Z-location of character.
        int z { get; set; }

        /// <summary>
        /// 31998 is the default when no position is given for x and y.
        /// </summary>
        void ChangeRoom(int room, int x = 31998, int y = 31998);
        void Say(string message);
        void Say(string message, object arg1);
        /// <summary>
        /// 31998 is the default when no insertion index is given.
        /// </summary>
        void AddInventory(IInventoryItem item, int addAtIndex = 31998);
        void AddWaypoint(int x, int y);
        /// <summary>
        /// Blocks by default, unlike Move and Walk, which default to non-blocking.
        /// </summary>
        void Animate(int loop, int delay, RepeatStyle repeatStyle = RepeatStyle.eOnce, BlockingStyle blockStyle = BlockingStyle.eBlock, Direction direction = Direction.eForwards);
        void ChangeRoomAutoPosition(int room, int position = 0);
        void ChangeView(int view);
        // Make the character face the specified object or character.
        void FaceCharacter(ICharacter character, BlockingStyle blockingStyle = BlockingStyle.eBlock);
        // Turn the character to face the specified point
        void FaceLocation(int x, int y, BlockingStyle blockingStyle = BlockingStyle.eBlock);
        void FaceObject(IObject objectToFace, BlockingStyle blockingStyle = BlockingStyle.eBlock);
        // Make this ICharacter follow another
        void FollowCharacter(ICharacter character, int dist = 10, int eagerness = 97);
        // Get a CHAR.* property for this room.
        // Returns value of the property.
        int GetProperty(string property);
        // Get CHAR.* text property for this room.
        // buffer is the buffer for the message
        void GetPropertyText(string property, string buffer);
        // Get CHAR.* text property for this room.
        // Returns value of the property.
        string GetTextProperty(string property);
        // Checks whether the given item is in this character's inventory.
        bool HasInventory(IInventoryItem item);
        // Check if any of the specified character's solid area is touching
        // the character's solid area.
        // The bounding box for checking is the character's minimum bounding rectangle,
        // which may not reflect the actual onscreen area of the sprite
        // (for example, if ground-level overlays exist or walk-behinds are overriding some part).
        bool IsCollidingWithChar(ICharacter character);
        // Check if the character is touching the specified object.
        // This function is designed to be used in repeatedly_execute(),
        // for example when the player character is walking near to conditional objects,
        // or when a moving platform passes over the player character.
        // The bounding box used for collision detection is based on the normal view.
        // At most, only the first four animation frames will be taken into account.
        // If this function needs to be used on a GUI window, additional facility exists
        // within the IsCollidingWithObject() function of the Object class.
        bool IsCollidingWithObject(IObject obj);
        // Changes the view of a character and locks it at that view,
        // so that it doesn't change while walking, idling or speaking.
        void LockView(int view);
        // This function locks the view of a character, so that it doesn't change
        // while walking, idling or speaking.  It will also make the character
        // reset onto the specified frame, and keep it there while the view is locked.
        void LockViewAligned(int view, int loop, Alignment alignment);
        /// <summary>
        /// Like LockView, but also fixes the given loop and frame while locked.
        /// </summary>
        void LockViewFrame(int view, int loop, int frame);
        /// <summary>
        /// Like LockView, with the sprite drawn shifted by the given offsets.
        /// </summary>
        void LockViewOffset(int view, int xOffset, int yOffset);
        // Removes an item from the character's inventory.
        void LoseInventory(IInventoryItem item);
        // Moves the player character towards the point given.
        // Additional calls can be used to specify up to 50 waypoints.
        // The most recent call can be updated by calling the function again.
        // The walkWhere parameter has two functional options:
        // eWalkableAreas means that the player character should move only
        // where he is allowed to walk, taking into account hotspots and walk-behinds.
        // eAnywhere means that the player character should not take
        // these restrictions into account, and can walk in a straight line anywhere.
        // If eWalkableAreas is used, and the given position lies within a non-walkable area,
        // the player character will move to the nearest point within the permissible regions.
        // This function can be used in either blocking mode or non-blocking mode.
        // Blocking mode will stop the script and wait for the character to arrive
        // before the script continues.  To use blocking mode, set blockingStyle
        // to eBlock.
        void Move(int x, int y, BlockingStyle blockingStyle = BlockingStyle.eNoBlock, WalkWhere walkWhere = WalkWhere.eWalkableAreas);
        // This function checks for walkable areas towards the bottom of the room,
        // and lowers the character's y position until they are standing on
        // the bottom-most walkable area at the given x position.
        // If the character is already standing somewhere in a walkable area,
        // then this function does nothing.
        void PlaceOnWalkableArea();
        // Removes a tint which has been applied to a character using Tint().
        void RemoveTint();
        // Represents the player character clicking on this character
        // with the specified cursor mode.
        // The cursor mode will execute either the stock interaction or
        // any event which has been added manually from the Character Interactions tab.
        // This is to be used for any characters which are clicked in the game,
        // but are not defined in room.asc.
        void RunInteraction(string cursorMode);
        // Display speech coming from this character's mouth somewhere else on the screen.
        // The message may consist of multiple lines, the height of which must fit onto the screen.
        void SayAt(int x, int y, int width, string message);
        // Display speech coming from this character's mouth but as a non-blocking GUI instead.
        // The message may consist of multiple lines and will remain on the screen
        // for the duration described in the game settings.
        IOverlay SayBackground(string message);
        // Change which character is the player character.
        void SetAsPlayer();
        // This function makes the character display a given view whenever
        // they are not doing anything else, i.e. not moving, speaking or showing an animation.
        // The delay parameter specifies the number of game cycles to wait before entering
        // into the idle animation, if the player has not already settled into an idle view from standing.
        void SetIdleView(int view, int delay);
        // Change how fast this character can move.
        void SetWalkSpeed(int x, int y);
        // Make the character immediately stop moving. If he is in the middle of a MoveCharacter,
        // the move will be aborted and the scripts continue. If a WalkCharacter is stopped,
        // the call will return immediately since it was in the background anyway.
        void StopMoving();
        // Commands this character to speak the given inner thought inside their thought bubble.
        // If thought is disabled in the game's setup, the thought will do nothing.
        void Think(string message);
        // Applies a tint to a character using the specified colour specification and saturation level.
        void Tint(int red, int green, int blue, int saturation, int luminance);
        // Unlocks a character's view, restoring automatic movement, speech,
        // idle animation and thought animation.
        void UnlockView();
        // Moves the player character within a straight line to the specified point.
        // The function does not take scaling into account.
        void Walk(int x, int y, BlockingStyle blockingStyle = BlockingStyle.eNoBlock, WalkWhere walkWhere = WalkWhere.eWalkableAreas);
        // Command the character to walk to a specified location in a straight line
        void WalkStraight(int x, int y, BlockingStyle blockingStyle = BlockingStyle.eNoBlock);
    }
}
