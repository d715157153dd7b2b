namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// A walk-behind of a room: an area drawn in front of characters that stand behind it.
    /// </summary>
    public interface IWalkBehind
    {
    }
}
