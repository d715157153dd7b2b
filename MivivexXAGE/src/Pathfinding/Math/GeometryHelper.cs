/*
 * Provides the 2D geometry used for pathfinding over a Polygon made of several outlines
 * (p.Polygons, some listed in p.Holes): line-of-sight tests, finding concave vertices, snapping
 * points onto edges, and point-in-polygon testing. InLineOfSight combines p.Inside with
 * LineSegmentsCross, which in turn relies on DistanceToLineSegment. Snapping runs SnapToPolygon,
 * then SnapToEdge, then GetClosestPointOnPolygonEdge, then GetClosestPointOnLineSegment. Many
 * tests use a fixed 0.5 tolerance, so touching or nearly parallel segments count as not crossing.
 * The class holds no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace Mivivex.XAGE.Pathfinding.Math
{
    /// <summary>
    ///     Helper methods for geometry tasks.
    /// </summary>
    public static class GeometryHelper
    {
        /// <summary>
        ///     Returns true if there is a clear path between <paramref name="start" /> and <paramref name="end" />.
        /// </summary>
        public static bool InLineOfSight(Polygon p, Vector2 start, Vector2 end)
        {
            // A path with either end outside the walkable area is never clear.
            if (!p.Inside(start) || !p.Inside(end))
            {
                return false;
            }

            // Points closer than 0.5 count as the same spot and are always visible, which skips
            // the edge tests.
            if (Vector2.Distance(start, end) < 0.5f)
            {
                return true;
            }

            foreach (var vertices in p.Polygons)
            {
                for (int j = 0; j < vertices.Vectors.Count; j++)
                {
                    // Every edge of every outline is tested, including the closing edge from the
                    // last vertex back to the first. Touches within 0.5 are not crossings, so a
                    // segment passing through a vertex is allowed.
                    if (LineSegmentsCross(start, end, vertices.Vectors[j], vertices.Vectors[(j + 1) % vertices.Vectors.Count]))
                    {
                        return false;
                    }
                }
            }

            // Because touching is not crossing, a segment joining two vertices can lie entirely
            // outside, for example across a concave notch. Testing the midpoint catches that case.
            return p.Inside((start + end) / 2);
        }

        public static IEnumerable<Vector2> GetConcaveVertices(Polygon p)
        {
            // Yields every vertex of every outline that IsVertexConcave accepts, in outline order.
            // Only the index i is used.
            return p.Polygons.SelectMany(vertices => vertices.Vectors.Where((t, i) => IsVertexConcave(vertices.Vectors, i)));
        }

        public static bool IsVertexConcave(IList<Vector2> vertices, int vertex)
        {
            Vector2 curr = vertices[vertex];
            Vector2 next = vertices[(vertex + 1) % vertices.Count];
            Vector2 prev = vertices[vertex == 0 ? vertices.Count - 1 : vertex - 1];

            Vector2 d1 = new Vector2(curr.X - prev.X, curr.Y - prev.Y);
            Vector2 d2 = new Vector2(next.X - curr.X, next.Y - curr.Y);

            // This is the z of the cross product of the incoming and outgoing edges. For prev
            // (0,0), curr (1,0) and next (1,-1), d1=(1,0) and d2=(0,-1), so the value is -1 and
            // the vertex is reported. Collinear vertices give 0 and are not reported. Which sign
            // means concave depends on the outline's winding order.
            var zcrossproduct = d1.X * d2.Y - d1.Y * d2.X;

            return zcrossproduct < 0;
        }

        /// <summary>
        /// Points already inside are returned unchanged. Other points move to the nearest edge
        /// within maxDistance, or stay where they are if no edge is that close.
        /// </summary>
        public static Vector2 SnapToPolygon(Polygon p, Vector2 location, float maxDistance = float.PositiveInfinity)
        {
            if (!p.Inside(location))
            {
                return SnapToEdge(p, location, maxDistance);
            }

            return location;
        }

        public static Vector2 SnapToPolygon(Polygon p, int polygonNo, Vector2 location, float maxDistance = float.PositiveInfinity)
        {
            if (!p.Inside(location))
            {
                return SnapToEdge(p, polygonNo, location, maxDistance);
            }

            return location;
        }

        /// <summary>
        ///     Finds the shortest distance between a line segment <paramref name="v" />-<paramref name="w" /> and a point <paramref name="p" />.
        /// </summary>
        public static float DistanceToLineSegment(Vector2 v, Vector2 w, Vector2 p)
        {
            // Return minimum distance between line segment v-w and point p
            float distanceVw = Vector2.DistanceSquared(v, w);
            // With a zero-length segment, t would divide by zero, so the distance to the single
            // point is returned instead.
            if (distanceVw == 0.0) // v == w case
            {
                return Vector2.Distance(p, v);
            }

            // Consider the line extending the segment, parameterized as v + t (w - v).
            // We find projection of point p onto the line. 
            // It falls where t = [(p-v) . (w-v)] / |w-v|^2
            float t = Vector2.Dot(p - v, w - v) / distanceVw;
            if (t < 0.0)
            {
                // Beyond the 'v' end of the segment
                return Vector2.Distance(p, v);
            }

            if (t > 1.0)
            {
                // Beyond the 'w' end of the segment
                return Vector2.Distance(p, w);
            }

            // For example, with v=(0,0), w=(2,0) and p=(1,1): distanceVw=4, the dot product is 2,
            // t=0.5, the projection is (1,0) and the result is 1.
            var projection = v + t * (w - v); // Projection falls on the segment
            return Vector2.Distance(p, projection);
        }

        /// <summary>
        ///     Finds closest point on polygon <paramref name="p" />'s edge to <paramref name="location" />.
        /// </summary>
        public static Vector2 SnapToEdge(Polygon p, Vector2 location, float maxDistance = float.PositiveInfinity)
        {
            var shortestDistance = float.PositiveInfinity;
            // Starting from location means that location is returned unchanged when every outline
            // is farther than maxDistance.
            var closestPoint = location;
            float distance;

            foreach (var vertices in p.Polygons)
            {
                var curPoint = GetClosestPointOnPolygonEdge(vertices.Vectors, location, out distance);
                if (distance > maxDistance)
                {
                    continue;
                }

                // The strict comparison keeps the first outline found when two are equally close.
                if (distance < shortestDistance)
                {
                    closestPoint = curPoint;
                    shortestDistance = distance;
                }
            }

            return closestPoint;
        }

        public static Vector2 SnapToEdge(Polygon p, int polygonNo, Vector2 location, float maxDistance = float.PositiveInfinity)
        {
            var shortestDistance = float.PositiveInfinity;
            var closestPoint = location;
            float distance;
            // The index is incremented before the test, so the first outline has index 0.
            var outlineIndex = -1;

            foreach (var vertices in p.Polygons)
            {
                outlineIndex++;
                // Only the outline at index polygonNo and any outline contained in p.Holes are
                // candidates.
                if (outlineIndex != polygonNo && !p.Holes.Contains(vertices))
                {
                    continue;
                }

                var curPoint = GetClosestPointOnPolygonEdge(vertices.Vectors, location, out distance);
                if (distance > maxDistance)
                {
                    continue;
                }

                if (distance < shortestDistance)
                {
                    closestPoint = curPoint;
                    shortestDistance = distance;
                }
            }

            return closestPoint;
        }

        public static bool LineSegmentsCross(
            Vector2 a,
            Vector2 b,
            Vector2 c,
            Vector2 d)
        {
            // If either end of a-b lies within 0.5 of c-d, the segments are touching, not
            // crossing.
            if (DistanceToLineSegment(c, d, a) < 0.5f ||
                DistanceToLineSegment(c, d, b) < 0.5f)
            {
                return false;
            }

            // This is the cross product of the directions b-a and d-c. Near zero means the
            // segments are parallel or nearly so. The 0.5 limit is absolute, so the angle it
            // accepts shrinks as the segments grow longer.
            float denominator = (b.X - a.X) * (d.Y - c.Y) - (b.Y - a.Y) * (d.X - c.X);

            if (System.Math.Abs(denominator) < 0.5f)
            {
                return false;
            }

            float numeratorA = (a.Y - c.Y) * (d.X - c.X) -
                               (a.X - c.X) * (d.Y - c.Y);

            // r is the position of the intersection along a-b and s its position along c-d. For
            // a=(0,0), b=(2,2), c=(0,2) and d=(2,0): denominator=-8, both numerators are -4,
            // r=s=0.5, and the segments cross.
            float numeratorB = (a.Y - c.Y) * (b.X - a.X) - (a.X - c.X) * (b.Y - a.Y);

            // A near-zero numerator puts the hit at a or at c (or makes the segments collinear),
            // which is treated as not crossing.
            if (System.Math.Abs(numeratorA) < 0.5f || System.Math.Abs(numeratorB) < 0.5f)
            {
                return false;
            }

            float r = numeratorA / denominator;
            float s = numeratorB / denominator;

            return (r > 0 && r < 1) &&
                   (s > 0 && s < 1);
        }

        public static Vector2 GetClosestPointOnLineSegment(Vector2 a, Vector2 b, Vector2 location)
        {
            // Guards Normalize against a zero vector.
            if (a == b)
            {
                return a;
            }

            var end = Vector2.Normalize(b - a);
            var dot = Vector2.Dot(location - a, end);
            // dot is the projected distance along the unit direction, clamped to the segment's
            // length. For a=(0,0), b=(4,0) and location=(6,3), dot=6 is clamped to 4, giving
            // (4,0).
            var clamped = MathHelper.Clamp(dot, 0, Vector2.Distance(a, b));

            return a + end * clamped;
        }

        /// <summary>
        ///     Gets the distance between <paramref name="location" /> and the the closest point on <paramref name="polygon" />.
        /// </summary>
        public static Vector2 GetClosestPointOnPolygonEdge(List<Vector2> polygon, Vector2 location, out float distance)
        {
            // With an empty list, distance stays infinite and Vector2.Zero is returned. A single
            // vertex forms an edge to itself.
            distance = float.PositiveInfinity;
            var closestPoint = Vector2.Zero;

            // Loop over all edges and find the shortest distance.
            for (var i = 0; i < polygon.Count; i++)
            {
                var a = polygon[i];
                var b = polygon[(i + 1) % polygon.Count];

                var closest = GetClosestPointOnLineSegment(a, b, location);
                var dist = Vector2.Distance(closest, location);

                // The strict comparison keeps the first edge when distances tie.
                if (dist >= distance)
                {
                    continue;
                }

                distance = dist;
                closestPoint = closest;
            }

            return closestPoint;
        }

        /// <summary>
        ///     Determines whether the specified <paramref name="position" /> is inside any of the closed polygon.
        ///     Assumes Euclidean metric and a simple polygon.
        ///     http://stackoverflow.com/questions/9970134
        /// </summary>
        public static bool Inside(IList<Vector2> polygon, Vector2 position, bool toleranceOnOutside = true)
        {
            Vector2 c = position;
            bool inside = false;

            // Test for insufficient amount of vertices.
            if (polygon.Count < 3)
            {
                return false;
            }

            // Ray casting: p is the previous vertex and q the current one, so the first pair is
            // the closing edge from last to first.
            Vector2 p = polygon[polygon.Count - 1];
            float lengthCP = Vector2.DistanceSquared(p, c);

            for (int indexQ = 0; indexQ < polygon.Count; indexQ++)
            {
                Vector2 q = polygon[indexQ];
                float lengthCQ = Vector2.DistanceSquared(q, c);

                // For c on edge p-q, |cp|+|cq| equals |pq|, so the squared sum minus |pq|² is near
                // zero. Points on or near an edge return toleranceOnOutside. The distance this
                // allows shrinks as the edge gets longer.
                if (lengthCP + lengthCQ + 2 * System.Math.Sqrt(lengthCP * lengthCQ) - Vector2.DistanceSquared(q, p) < 0.5d)
                {
                    return toleranceOnOutside;
                }

                Vector2 l;
                Vector2 h;

                // Ordering the endpoints by X makes h.X - l.X positive, which the inequality below
                // relies on.
                if (q.X > p.X)
                {
                    l = p;
                    h = q;
                }
                else
                {
                    l = q;
                    h = p;
                }

                // The half-open X range counts a vertex shared by two edges once and skips
                // vertical edges. The product test holds when c lies at a smaller Y than the edge.
                // Each such edge flips the parity, and an odd count means inside.
                if (l.X < c.X && c.X <= h.X && (c.Y - l.Y) * (h.X - l.X) < (h.Y - l.Y) * (c.X - l.X))
                {
                    inside = !inside;
                }

                // The current vertex and its squared distance are carried forward to avoid
                // recomputing them.
                p = q;
                lengthCP = lengthCQ;
            }

            return inside;
        }
    }
}
