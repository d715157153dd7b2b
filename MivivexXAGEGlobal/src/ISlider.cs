/*
 * Slider control with an int Value, Min and Max bounds, and separate background and handle
 * graphics.
 */
namespace Mivivex.XAGE.Global
{
    public interface ISlider : IGUIControl
    {
        int BackgroundGraphic { get; set; }
        int HandleGraphic { get; set; }
        int HandleOffset { get; set; }
        int Max { get; set; }
        int Min { get; set; }
        int Value { get; set; }
    }
}
