/*
 * Describes a walk box by four corners, scale values, flags and an enter script, and presents it
 * through IRegion, where only Enabled and ID map to stored fields and every other region member
 * hands off to NotImplemented.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Mivivex.XAGE.dll;
using ProtoBuf;

namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// A four-cornered walk box (the corners in order round the edge). It scales characters by
    /// depth, between scaleTop at its highest corner and scaleBottom at its lowest, and runs
    /// onEnter when the player steps in.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class WalkBox : IRegion
    {
        [XmlAttribute("id")]
        public string id { get; set; }
        /// <summary>
        /// ID returns this number, while Room looks boxes up by the string id.
        /// </summary>
        public int IntID { get; set; }

        public int x1 { get; set; }
        public int y1 { get; set; }
        public int x2 { get; set; }
        public int y2 { get; set; }
        public int x3 { get; set; }
        public int y3 { get; set; }
        public int x4 { get; set; }
        public int y4 { get; set; }

        public float scaleTop { get; set; }
        public float scaleBottom { get; set; }

        public bool isWalkable { get; set; }
        /// <summary>
        /// With enabledOnly, Room skips boxes where this is false, and it snaps positions only onto
        /// boxes that are walkable.
        /// </summary>
        public bool isEnabled { get; set; }

        public AItemScript onEnter { get; set; }

        /// <summary>
        /// Derived from the eight coordinates, so it is left out of XML.
        /// </summary>
        [XmlIgnore]
        public List<Vector2> Corners
        {
            // A new list is built on each read, so changing it does not move the box; Room's
            // inside test and nearest-edge search take the corners in this order.
            get { return new List<Vector2> { new Vector2(x1, y1), new Vector2(x2, y2), new Vector2(x3, y3), new Vector2(x4, y4) }; }
        }

        #region IRegion
        /// <summary>
        /// isEnabled already carries this flag in XML, so it is not written twice.
        /// </summary>
        [XmlIgnore]
        public bool Enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        public int ID
        {
            get { return IntID; }
        }

        [XmlIgnore]
        public int LightLevel
        {
            get { return NotImplemented.ReturnInt("LightLevel", false); }
            set { NotImplemented.ReturnVoid("LightLevel", false); }
        }

        public bool TintEnabled
        {
            get { return NotImplemented.ReturnBool("TintEnabled", false); }
        }

        public int TintBlue
        {
            get { return NotImplemented.ReturnInt("TintBlue", false); }
        }

        public int TintGreen
        {
            get { return NotImplemented.ReturnInt("TintGreen", false); }
        }

        public int TintRed
        {
            get { return NotImplemented.ReturnInt("TintRed", false); }
        }

        public int TintSaturation
        {
            get { return NotImplemented.ReturnInt("TintSaturation", false); }
        }

        public void RunInteraction(int eventInt)
        {
            NotImplemented.ReturnVoid("RunInteraction", false);
        }

        public void Tint(int red, int green, int blue, int amount)
        {
            NotImplemented.ReturnVoid("Region.Tint", false);
        }
        #endregion
    }
}
