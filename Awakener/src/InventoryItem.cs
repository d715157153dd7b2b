namespace Awakener
{
    using Mivivex.XAGE.Global;

    /// <summary>
    /// Static access for the scripts; GlobalBase.SetupSingletons sets the engine.
    /// </summary>
    public class InventoryItem
    {
        public static IXAGEngine engine { get; set; }
    }
}
