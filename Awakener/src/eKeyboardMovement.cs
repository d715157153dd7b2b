/*
 * Lists three keyboard movement states; eKeyboardMovement_None is 0, so it is the enum's default
 * value.
 */
namespace Awakener
{
    public enum eKeyboardMovement
    {
        eKeyboardMovement_None,
        eKeyboardMovement_Tapping,
        eKeyboardMovement_Pressing
    }
}
