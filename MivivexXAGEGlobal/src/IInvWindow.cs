/*
 * Inventory window control showing items for CharacterToUse, laid out by ItemsPerRow and RowCount.
 * TopItem and ScrollUp/ScrollDown page through the items.
 */
namespace Mivivex.XAGE.Global
{
    public interface IInvWindow : IGUIControl
    {
        ICharacter CharacterToUse { get; set; }
        IInventoryItem[] ItemAtIndex { get; }
        int ItemCount { get; }
        int ItemHeight { get; }
        int ItemWidth { get; }
        int TopItem { get; set; }
        // Can't set
        int ItemsPerRow { get; }
        // Can't set
        int RowCount { get; }

        void ScrollDown();
        void ScrollUp();
    }
}
