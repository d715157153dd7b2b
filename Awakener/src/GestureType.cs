/*
 * Holds eight gesture values in left and right pairs, numbered 0 to 7 in declaration order.
 */
namespace Awakener
{
    public enum GestureType
    {
        HandOffHipLeft,
        HandOffHipRight,
        HandOnHipLeft,
        HandOnHipRight,
        HandsCloseLeft,
        HandsCloseRight,
        HandsOpenLeft,
        HandsOpenRight
    }
}
