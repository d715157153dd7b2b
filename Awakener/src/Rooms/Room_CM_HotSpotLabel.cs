namespace Awakener
{
    using Awakener.Base;

    /// <summary>
    /// Hotspot label module: gHotspot's label names what is under the mouse.
    /// </summary>
    public class Room_CM_HotSpotLabel : AutoRoom_CM_HotSpotLabel
    {
        public override void HotspotLabelTextSetter() { HotspotLabel.Text = game.GetLocationName(mouse.xProp, mouse.yProp); }
        public override void UpdateHotSpotLabel() { HotspotLabelTextSetter(); }
    }
}
