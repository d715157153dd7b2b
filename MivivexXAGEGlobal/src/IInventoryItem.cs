namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// Inherits IObject and redeclares ID, Name, Graphic, GetProperty and GetTextProperty; Name and
    /// Graphic become settable here.
    /// </summary>
    public interface IInventoryItem : IObject
    {
        int CursorGraphic { get; set; }
        int Graphic { get; set; }
        int ID { get; }
        string Name { get; set; }

        int GetProperty(string property);
        string GetTextProperty(string property);
        // Returns whether the inventory item has an interaction for the indicated cursor mode
        int IsInteractionAvailable(string cursorMode);
        void RunInteraction(string cursorMode);
    }
}
