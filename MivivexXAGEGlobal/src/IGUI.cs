/*
 * Contract for one GUI window: its position, size, visibility, stacking order and the controls it
 * holds. Every property is tagged XmlIgnore, the attribute XmlSerializer reads to leave a member
 * out.
 */
using System.Xml.Serialization;

namespace Mivivex.XAGE.Global
{
    public interface IGUI
    {
        [XmlIgnore]
        int BackgroundGraphic { get; set; }
        [XmlIgnore]
        bool Clickable { get; set; }
        /// <summary>
        /// Child controls of this GUI; each IGUIControl reaches back here through OwningGUI.
        /// </summary>
        [XmlIgnore]
        IGUIControl[] Controls { get; }
        [XmlIgnore]
        int ControlCount { get; }
        [XmlIgnore]
        int Height { get; set; }
        [XmlIgnore]
        int ID { get; }
        [XmlIgnore]
        int Transparency { get; set; }
        [XmlIgnore]
        bool Visible { get; set; }
        [XmlIgnore]
        int Width { get; set; }
        [XmlIgnore]
        int X { get; set; }
        [XmlIgnore]
        int Y { get; set; }
        [XmlIgnore]
        int ZOrder { get; set; }

        void Centre();
        void SetPosition(int x, int y);
        void SetSize(int width, int height);
        /// <summary>
        /// Looks a control up by a string ID, even though IGUIControl.ID is an int.
        /// </summary>
        IGUIControl GetControl(string controlID);
    }
}
