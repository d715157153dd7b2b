namespace Mivivex.XAGE.Global
{
    public interface IMouse
    {
        /// <summary>
        /// The current cursor mode as an integer number.
        /// </summary>
        int Mode { get; set; }
        bool Visible { get; set; }
        /// <summary>
        /// Mouse position; read-only, so use SetPosition to move the pointer.
        /// </summary>
        int xProp { get; }
        int yProp { get; }

        /// <summary>
        /// slot is a sprite number for the given cursor mode.
        /// </summary>
        void ChangeModeGraphic(int cursorMode, int slot);
        void ChangeModeHotspot(int cursorMode, int x, int y);
        void ChangeModeView(int cursorMode, int view);
        /// <summary>
        /// A disabled mode is left out when cycling with SelectNextMode.
        /// </summary>
        void DisableMode(int cursorMode);
        void EnableMode(int cursorMode);
        int GetModeGraphic(int cursorMode);
        bool IsButtonDown(MouseButton mouseButton);
        // Saves the mouse cursor image for the current cursor mode,
        // so that it will remain the cursor image however the mode is changed,
        // until the mouse leaves the game window.
        // Typically used in OnMouseMove events to display a different mode cursor
        // when hovering over a certain hotspot.
        void SaveCursorUntilItLeaves();
        // Change to the next available cursor.
        void SelectNextMode();
        // Sets the boundaries of the area in which the mouse can move.
        // Use this to make the mouse be able to move only within limits of the playable area of the screen.
        // Default values are based on the game frame available.
        void SetBounds(int left, int top, int right, int bottom);
        // Moves the mouse to the specified position.
        // The mouse can be moved onto the game window from the boundary of the monitor.
        void SetPosition(int x, int y);
        /// <summary>
        /// Refreshes the mouse state from the current input.
        /// </summary>
        void Update();
        // Returns the cursor to its default image.
        void UseDefaultGraphic();
        // Displays the current image for the current cursor mode as the current cursor.
        // Use with SaveCursorUntilLeaves() in OnMouseMove events.
        void UseModeGraphic(int cursorMode);
    }
}
