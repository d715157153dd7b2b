/*
 * Text label control; its Font is an int, unlike IButton's string.
 */
namespace Mivivex.XAGE.Global
{
    public interface ILabel : IGUIControl
    {
        int Font { get; set; }
        string Text { get; set; }
        int TextColor { get; set; }
    }
}
