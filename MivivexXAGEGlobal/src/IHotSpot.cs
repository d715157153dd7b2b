namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// The hotspot interface as defined by the Adventure Game Studio API Reference. <see href="http://www.adventuregamestudio.co.uk/manual/ags16.htm#ags_s_hotspot" />
    /// </summary>
    public interface IHotSpot
    {
        /// <summary>
        /// Gets a value indicating whether this hotspot is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        bool Enabled{ get; set; }

        /// <summary>
        /// The hotspot's position within the array of all hotspots in the current room.
        /// </summary>
        int ID{ get; }

        /// <summary>
        /// Gets the hotspot name.
        /// </summary>
        /// <value>The name of the hotspot.</value>
        string Name { get; }

        /// <summary>
        /// Point the player walks to before an interaction with this hotspot.
        /// </summary>
        int WalkToX { get; }

        int WalkToY { get; }

        /// <summary>
        /// Integer custom property; GetTextProperty returns the text counterpart.
        /// </summary>
        int GetProperty (string property);

        string GetTextProperty (string property);
        // Call a hotspot interaction for this hotspot.
        // Messages from the corresponding Hotspot.OnClick event will be displayed, and
        // the player character will change cursor mode to the specified mode during the interaction.
        void RunInteraction(string cursorMode);
    }
}
