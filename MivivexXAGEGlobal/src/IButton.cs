/*
 * Contract for a clickable GUI button. It adds image, text and animation settings on top of the
 * members every control shares.
 */
namespace Mivivex.XAGE.Global
{
    public interface IButton : IGUIControl
    {
        bool ClipImage { get; set; }
        string Font { get; set; }
        // Can't set
        int Graphic { get; }
        int MouseOverGraphic { get; set; }
        int NormalGraphic { get; set; }
        int PushedGraphic { get; set; }
        int TextColor { get; set; }
        string Text { get; set; }

        void Animate(int view, int loop, int delay, RepeatStyle repeatStyle);
    }
}
