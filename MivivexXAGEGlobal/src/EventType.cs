namespace Mivivex.XAGE.Global
{
    // Represents the list of possible interactions a user may have.
    public enum EventType
    {
        ///<summary>
        /// Can leave a room.
        ///</summary>
        eEventLeaveRoom = 1,

        ///<summary>
        /// Event that happens when entering a room before fade in.
        ///</summary>
        eEventEnterRoomBeforeFadein = 2,

        ///<summary>
        /// Event that happens when a score is gotten.
        ///</summary>
        eEventGotScore = 4,

        ///<summary>
        /// Event that happens on mouse down.
        ///</summary>
        eEventGUIMouseDown = 5,

        ///<summary>
        /// Event that happens on mouse up.
        ///</summary>
        eEventGUIMouseUp = 6,

        ///<summary>
        /// Event that happens when an item is added to an inventory.
        ///</summary>
        eEventAddInventory = 7,

        ///<summary>
        /// Event that happens when an item is removed from an inventory.
        ///</summary>
        eEventLoseInventory = 8,

        ///<summary>
        /// Event that happens after restoring game state.
        ///</summary>
        eEventRestoreGame = 9
    }
}
