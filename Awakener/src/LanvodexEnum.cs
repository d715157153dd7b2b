/*
 * Holds three LanvodexEnum values, numbered 0, 1 and 2 in declaration order.
 */
namespace Awakener
{
    public enum LanvodexEnum
    {
        eLanvodexOne,
        eLanvodexTwo,
        eLanvodexThree
    }
}
