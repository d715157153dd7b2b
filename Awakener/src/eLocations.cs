/*
 * Lists six location values; the default value, 0, is ePath, while eNone is 4.
 */
namespace Awakener
{
    public enum eLocations
    {
        ePath,
        eLamp,
        eTrash,
        eBush,
        eNone,
        eExit
    }
}
