/*
 * Lists four directions, with underlying values 0 for eUp through 3 for eRight.
 */
namespace Awakener
{
    public enum eDirections
    {
        eUp,
        eDown,
        eLeft,
        eRight
    }
}
