using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Mivivex.XAGE.Pathfinding.Math;

namespace Mivivex.XAGE.Pathfinding
{
    /// <summary>
    /// The walk polygon of the current room and the path-finder over it.
    /// </summary>
    public class Floor
    {
        public Polygon Polygon { get; set; }

        /// <summary>
        /// The shortest way from start to end that stays inside the polygon and out of its holes,
        /// as points from start to end, or null when there is nowhere to go. A start off the floor
        /// is moved to its nearest edge; so is an end off the floor when snapToFloor is set
        /// (otherwise the result is null). When the end cannot be reached, the path leads to the
        /// reachable corner nearest to it.
        /// </summary>
        public List<Vector2> GetPath(Vector2 start, Vector2 end, bool snapToFloor)
        {
            start = GeometryHelper.SnapToPolygon(Polygon, start);
            if (!Polygon.Inside(end))
            {
                if (!snapToFloor)
                    return null;
                end = GeometryHelper.SnapToPolygon(Polygon, end);
            }

            // Visibility graph: node 0 is the start, node 1 the end, then every outline corner.
            List<Vector2> nodes = new List<Vector2> { start, end };
            foreach (Vertices outline in Polygon.Polygons)
                nodes.AddRange(outline.Vectors);

            int count = nodes.Count;
            float[] distance = new float[count];
            int[] previous = new int[count];
            bool[] done = new bool[count];
            for (int i = 0; i < count; i++)
            {
                distance[i] = float.PositiveInfinity;
                previous[i] = -1;
            }
            distance[0] = 0;

            // Dijkstra; the reached node nearest to the end is kept for when the end is cut off.
            int nearest = 0;
            while (true)
            {
                int current = -1;
                for (int i = 0; i < count; i++)
                    if (!done[i] && distance[i] < float.PositiveInfinity && (current < 0 || distance[i] < distance[current]))
                        current = i;

                if (current < 0 || current == 1)
                    break;

                done[current] = true;
                if (Vector2.Distance(nodes[current], end) < Vector2.Distance(nodes[nearest], end))
                    nearest = current;

                for (int i = 1; i < count; i++)
                {
                    float viaCurrent = distance[current] + Vector2.Distance(nodes[current], nodes[i]);
                    if (!done[i] && viaCurrent < distance[i] && GeometryHelper.InLineOfSight(Polygon, nodes[current], nodes[i]))
                    {
                        distance[i] = viaCurrent;
                        previous[i] = current;
                    }
                }
            }

            List<Vector2> path = new List<Vector2>();
            for (int node = previous[1] >= 0 ? 1 : nearest; node >= 0; node = previous[node])
                path.Insert(0, nodes[node]);

            return path.Count > 1 ? path : null;
        }
    }
}
