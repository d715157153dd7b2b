using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;

namespace Mivivex.XAGE.Pathfinding.Math
{
    /// <summary>
    /// A walkable area: outlines in room pixels, some of them holes cut out of the others.
    /// </summary>
    public class Polygon
    {
        [XmlAttribute("ID")]
        public string ID { get; set; }

        /// <summary>
        /// Every outline, holes included, so line-of-sight tests see the hole edges too.
        /// </summary>
        public List<Vertices> Polygons { get; set; } = new List<Vertices>();

        [XmlIgnore]
        public List<Vertices> Holes
        {
            get { return Polygons.FindAll(v => v.Hole); }
        }

        /// <summary>
        /// Inside an outer outline and not inside a hole; a point on any edge is inside.
        /// </summary>
        public bool Inside(Vector2 point)
        {
            bool inside = false;
            foreach (Vertices outline in Polygons)
            {
                if (outline.Hole)
                {
                    if (GeometryHelper.Inside(outline.Vectors, point, false))
                        return false;
                }
                else if (GeometryHelper.Inside(outline.Vectors, point))
                {
                    inside = true;
                }
            }
            return inside;
        }
    }

    /// <summary>
    /// One closed outline of a Polygon.
    /// </summary>
    public class Vertices
    {
        [XmlAttribute("hole")]
        public bool Hole { get; set; }

        public List<Vector2> Vectors { get; set; } = new List<Vector2>();
    }
}
