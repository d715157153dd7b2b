namespace Mivivex.XAGE.Global
{
    public interface IListBox : IGUIControl
    {
        string Font { get; set; }
        bool HideBorder { get; set; }
        bool HideScrollArrows { get; set; }
        int ItemCount { get; }
        string[] Items { get; }
        int RowCount { get; }
        /// <summary>
        /// Save slot numbers matching the entries after FillSaveGameList.
        /// </summary>
        int[] SaveGameSlots { get; }
        /// <summary>
        /// Index into Items of the selected entry.
        /// </summary>
        int SelectedIndex { get; set; }
        int TopItem { get; set; }

        // Adds an item to the list.
        // Note that this is an added item, and changes from FillDirList() will be preserved.
        bool AddItem(string text);
        // Completely empties (resets) the listbox and removes all items from it.
        void Clear();
        // Causes the listbox to display the contents of a directory.
        // The passed-in path must be relative to the game's startup directory,
        // and the listbox automatically includes an up-directory option at its start.
        void FillDirList(string fileMask);
        // Causes the listbox to display the list of saved games, and return the number of saves.
        // This operation would normally be performed when the user opens the restore-game dialog window
        // so that they can select a saved game to anticipate a restore action.
        int FillSaveGameList();
        // Retrieves the number of the list's item under the specified location.
        int GetItemAtLocation(int x, int y);
        // Adds an item to the list before the specified index position.
        bool InsertItemAt(int listIndex, string text);
        // Remove specified item from list.
        void RemoveItem(int listIndex);
        /// <summary>
        /// Moves TopItem by one row.
        /// </summary>
        void ScrollDown();
        void ScrollUp();
    }
}
