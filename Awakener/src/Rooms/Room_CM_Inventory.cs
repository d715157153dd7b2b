namespace Awakener
{
    using System;
    using Awakener.Base;
    using Mivivex.XAGE.Global;

    /// <summary>
    /// Inventory module: the player's active item and stepping through the items that
    /// InventoryWindow1 shows for the player.
    /// </summary>
    public class Room_CM_Inventory : AutoRoom_CM_Inventory
    {
        /// <summary>
        /// Switches the cursor to the use-inventory mode, which shows the active item.
        /// </summary>
        public override void InventoryGraphicSelect() { mouse.Mode = (int)eModeUseinv; }
        public override void SelectInventory(IInventoryItem item) { player.ActiveInventory = item; }
        public override void DeSelectInventory() { player.ActiveInventory = null; }

        /// <summary>
        /// Index of the active item among the player's items; -1 when none is active.
        /// </summary>
        public override int GetActiveInventoryPosition()
        {
            return Array.IndexOf(InventoryWindow1.ItemAtIndex, player.ActiveInventory);
        }

        /// <summary>
        /// Selects the item after the active one, wrapping to the first; with none active, the first.
        /// </summary>
        public override void SelectNextInventoryItem()
        {
            IInventoryItem[] items = InventoryWindow1.ItemAtIndex;
            if (items.Length > 0)
            {
                SelectInventory(items[(GetActiveInventoryPosition() + 1) % items.Length]);
            }
        }

        /// <summary>
        /// Selects the item before the active one, wrapping to the last; with none active, the last.
        /// </summary>
        public override void SelectPreviousInventoryItem()
        {
            IInventoryItem[] items = InventoryWindow1.ItemAtIndex;
            int position = GetActiveInventoryPosition();
            if (items.Length > 0)
            {
                SelectInventory(items[(position <= 0 ? items.Length : position) - 1]);
            }
        }

        public override void TransitionInventoryVisible() { gGuibar.Visible = true; }
        public override void TransitionInventoryInvisible() { gGuibar.Visible = false; }
    }
}
