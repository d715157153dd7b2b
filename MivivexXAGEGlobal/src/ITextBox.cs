/*
 * Text box control whose Font is a string, as in IButton.
 */
namespace Mivivex.XAGE.Global
{
    public interface ITextBox : IGUIControl
    {
        string Font { get; set; }
        string Text { get; set; }
        int TextColor { get; set; }
    }
}
