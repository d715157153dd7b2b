namespace Mivivex.XAGE.Global
{
    public interface IObject
    {
        bool Animating { get; }
        int Baseline { get; set; }
        int BlockingHeight { get; set; }
        int BlockingWidth { get; set; }
        bool Clickable { get; set; }
        /// <summary>
        /// Read-only; use SetView to change the frame.
        /// </summary>
        int Frame { get; }
        int Graphic { get; set; }
        // ID corresponding to the position of this object in the array of all objects in the game.
        int ID { get; }
        bool IgnoreScaling { get; set; }
        bool IgnoreWalkbehinds { get; set; }
        // The insentive loop currently being displayed
        int Loop { get; }
        bool Moving { get; }
        string Name { get; }
        bool Solid { get; set; }
        int Transparency { get; set; }
        int View { get; }
        bool Visible { get; set; }
        // Screen x-coordinate of the object.
        int X { get; set; }
        // Screen y-coordinate of the object.
        int Y { get; set; }
        int WalkToX { get; }
        int WalkToY { get; }
        /// <summary>
        /// Blocks by default, unlike Move, which defaults to non-blocking.
        /// </summary>
        void Animate(int loop, int delay, RepeatStyle repeatStyle = RepeatStyle.eOnce, BlockingStyle blockingStyle = BlockingStyle.eBlock, Direction direction = Direction.eForwards);
        int GetProperty(string property);
        string GetTextProperty(string property);
        // Check if the player character's bounding box is touching the specified object.
        // If the object has transparency turned on in places, or has srite animation, only
        // the current animation frame and those parts which are not transparent will be used for collision detection.
        bool IsCollidingWithObject(IObject obj);
        // Copies the onscreen sprite of an object back into the background, making the object invisible
        // and leaving its sprite imprinted.
        void MergeIntoBackground();
        /// <summary>
        /// Unlike ICharacter.Move, this takes an explicit speed.
        /// </summary>
        void Move(int x, int y, int speed, BlockingStyle blockingStyle = BlockingStyle.eNoBlock, WalkWhere walkWhere = WalkWhere.eWalkableAreas);
        void RemoveTint();
        // Represents the player character clicking on this object
        // with the specified cursor mode.
        // The cursor mode will execute either the stock interaction or
        // any event which has been added manually from the Object Interactions tab.
        // This is to be used for any objects which are clicked in the game,
        // but are not defined in room.asc.
        void RunInteraction(string cursorMode);
        // Moves an object to a specified screen location.
        // This displaces the object much like SetView(),
        // but suppresses scaling and applies the new absolute location.
        // It also has no side-effects such as starting the character walking
        // when the player character is set using this method.
        void SetPosition(int x, int y);
        // Change the view, loop and frame of this object immediately.
        void SetView(int view, int loop = -1, int frame = -1);
        // Stop the current animation.
        // Due to the nature of the animation loop system,
        // updating the image immediately could cause visual artifacts.
        // It is recommended that you set the object's view, with SetView, to animate, or wait until the current loop has animated.
        void StopAnimating();
        // Halts any movement that the object is in the process of making,
        // for example when a previously issued Object.Move() is in progress.
        void StopMoving();
        /// <summary>
        /// Same parameter order as ICharacter.Tint.
        /// </summary>
        void Tint(int red, int green, int blue, int saturation, int luminance);
    }
}
