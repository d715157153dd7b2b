namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// Interface that wraps all game content, in the sense of content that has
    /// been defined in the editor and by the designer, and would ideally be
    /// moddable by the end-user.
    /// </summary>
    public interface IGameContent
    {
        /// <summary>
        /// Gets the room object at the indicated room and room object IDs.
        /// </summary>
        /// <param name="roomID">The room ID containing the object you want.</param>
        /// <param name="objectID">The room object ID of the object within the room.</param>
        IObject GetObject(string roomID, string objectID);

        /// <summary>
        /// Gets the room hotspot at the indicated room and hotspot IDs.
        /// </summary>
        /// <param name="roomID">The room ID containing the hotspot you want.</param>
        /// <param name="objectID">The room hotspot ID of the object within the room.</param>
        IHotSpot GetHotspot(string roomID, string objectID);

        /// <summary>
        /// Gets the room character at the indicated room and room character IDs.
        /// </summary>
        /// <param name="roomID">The room in where the character is found (which may
        /// be "ALL" for global characters which are present in every room).</param>
        /// <param name="characterID">The room character ID of the character within the room
        /// (which may be "PLAYER" to get the player character).</param>
        ICharacter GetCharacter(string roomID, string characterID);

        /// <summary>
        /// Gets the character at the indicated index.
        /// </summary>
        /// <param name="intIndex">The zero-based index of the character (which may
        /// be Game::CharacterCount for "PLAYER" to get the player character).</param>
        ICharacter GetCharacter(int intIndex);

        /// <summary>
        /// Gets the walkbehind at the indicated room and object IDs.
        /// </summary>
        /// <param name="roomID">The room ID containing the walkbehind you want.</param>
        /// <param name="objectID">The object ID of the walkbehind within the room.</param>
        IWalkBehind GetWalkBehind(string roomID, string objectID);

        /// <summary>
        /// Gets the GUI with the indicated ID.
        /// </summary>
        /// <param name="GuiID">The GUI ID of the GUI you want to find.</param>
        IGUI GetGUI(string GuiID);

        /// <summary>
        /// Gets the dialog at the indicated room, room object ID and dialogue ID.
        /// </summary>
        /// <param name="roomID">The room containing the dialogue you want.</param>
        /// <param name="objectID">The object ID containing the dialogue you want.</param>
        /// <param name="dialogueID">The dialogue ID containing the dialogue you want.</param>
        IDialog GetDialogue(string roomID, string objectID, string dialogueID);

        /// <summary>
        /// Gets the inventory item with the indicated ID.
        /// </summary>
        /// <param name="inventoryID">The ID of the inventory item you want to find.</param>
        IInventoryItem GetInventoryItem(string inventoryID);
    }
}
