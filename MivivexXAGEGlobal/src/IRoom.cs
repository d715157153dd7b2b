namespace Mivivex.XAGE.Global
{
    public interface IRoom
    {
        /// <summary>
        /// Walkable edges of the room that trigger leaving it.
        /// </summary>
        int BottomEdge { get; }
        // Returns the colour depth (8-bit or 16-bit) for the room's background graphics and palette.
        int ColorDepth { get; }
        int Height { get; }
        int LeftEdge { get; }
        /// <summary>
        /// The room's own messages, separate from the game's GlobalMessages.
        /// </summary>
        string[] Messages { get; }
        int MusicOnLoad { get; }
        int ObjectCount { get; }
        int RightEdge { get; }
        int TopEdge { get; }
        int Width { get; }
        // Gets a text property of the room.
        string GetTextProperty(string property);
    }
}
