namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// Handle to an on-screen overlay created by SayBackground or OverlayCreate*.
    /// </summary>
    public interface IOverlay
    {
        int X { get; set; }
        int Y { get; set; }
        /// <summary>
        /// Whether the overlay still exists on screen.
        /// </summary>
        bool Valid { get; }

        /// <summary>
        /// Removes the overlay from the screen.
        /// </summary>
        void Remove();
        // Changes the text shown on a text overlay.
        // Useful for such things as dynamically displaying the time,
        // player's score, or the name of the area the player's cursor is over.
        // This can be as simple as assigning a text overlay to a variable,
        // and whenever the variable's value changes, changing the overlay text too
        // with the Overlay.SetText function.
        void SetText(int width, string fontType, int color, string text);
    }
}
