/*
 * Members shared by every GUI control kind. The As* properties return typed views for the button,
 * inventory window, label, list box, slider and text box interfaces, and each of those extends
 * this one.
 */
namespace Mivivex.XAGE.Global
{
    public interface IGUIControl
    {
        IButton AsButton { get; }
        IInvWindow AsInvWindow { get; }
        ILabel AsLabel { get; }
        IListBox AsListBox { get; }
        ISlider AsSlider { get; }
        ITextBox AsTextBox { get; }
        bool Clickable { get; set; }
        bool Enabled { get; set; }
        int Height { get; set; }
        int ID { get; }
        IGUI OwningGUI { get; }
        bool Visible { get; set; }
        int Width { get; set; }
        int X { get; set; }
        int Y { get; set; }

        void BringToFront();
        void SendToBack();
        void SetPosition(int x, int y);
        void SetSize(int width, int height);
    }
}
