/*
 * Checks the floor pathfinder, walk-box lookup and room binary loading with small hand-built data
 * and no running game. GetPathTests builds a Floor from outlines given as flat x,y pairs, with a
 * flag marking an outline as a hole. WalkBoxLookupTests builds a room of rectangular boxes.
 * RoomBinaryTests writes objects with a BinaryWriter and reads them back into a Room. Each test
 * builds its own data, so no test depends on another's state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Mivivex.XAGE.Global;
using Mivivex.XAGE.Pathfinding;
using Mivivex.XAGE.Pathfinding.Math;
using Xunit;

namespace Tests
{
    public class GetPathTests
    {
        /// <summary>
        /// Reads xy as consecutive pairs, so the count must be even: 0, 0, 100, 0 gives the corners
        /// (0,0) and (100,0).
        /// </summary>
        private static Vertices Outline(bool hole, params float[] xy)
        {
            Vertices outline = new Vertices { Hole = hole };
            for (int i = 0; i < xy.Length; i += 2)
                outline.Vectors.Add(new Vector2(xy[i], xy[i + 1]));
            return outline;
        }

        /// <summary>
        /// All outlines go into one polygon in the order given; in these tests the first is always
        /// the outer floor edge.
        /// </summary>
        private static Floor FloorOf(params Vertices[] outlines)
        {
            Polygon polygon = new Polygon { ID = "Floor" };
            polygon.Polygons.AddRange(outlines);
            return new Floor { Polygon = polygon };
        }

        [Fact]
        public void OpenFloorGivesTheStraightLine()
        {
            // A 100 by 100 square with no hole, so a straight line between two inside points
            // crosses no edge.
            Floor floor = FloorOf(Outline(false, 0, 0, 100, 0, 100, 100, 0, 100));

            // The last argument allows a target off the floor to be moved onto it (see the
            // snapping test); here both ends are already inside.
            List<Vector2> path = floor.GetPath(new Vector2(10, 10), new Vector2(90, 80), true);

            Assert.Equal(new[] { new Vector2(10, 10), new Vector2(90, 80) }, path);
        }

        [Fact]
        public void HoleIsWalkedRoundByItsNearerCorners()
        {
            // The hole spans y 30..80, so passing above it (y 30) is shorter than below (y 80).
            Floor floor = FloorOf(
                Outline(false, 0, 0, 200, 0, 200, 100, 0, 100),
                Outline(true, 80, 30, 120, 30, 120, 80, 80, 80));

            // The straight line at y 50 crosses the hole between x 80 and 120, so the path must
            // bend round the hole's top corners.
            List<Vector2> path = floor.GetPath(new Vector2(20, 50), new Vector2(180, 50), true);

            Assert.Equal(new[] { new Vector2(20, 50), new Vector2(80, 30), new Vector2(120, 30), new Vector2(180, 50) }, path);
            // The hole's interior counts as off the floor but its edge at y 30 counts as on it,
            // which is why the hole's corners can be path points.
            Assert.False(floor.Polygon.Inside(new Vector2(100, 50)));
            Assert.True(floor.Polygon.Inside(new Vector2(100, 30)));
        }

        [Fact]
        public void TargetOffTheFloorIsSnappedToTheNearestEdgeOnlyWhenAsked()
        {
            Floor floor = FloorOf(Outline(false, 0, 0, 100, 0, 100, 100, 0, 100));

            // The target (40,150) is 50 below the bottom edge at y 100, and the nearest point on
            // that edge is (40,100).
            List<Vector2> path = floor.GetPath(new Vector2(50, 50), new Vector2(40, 150), true);

            Assert.Equal(new[] { new Vector2(50, 50), new Vector2(40, 100) }, path);
            // Without snapping, an off-floor target gives null rather than a path.
            Assert.Null(floor.GetPath(new Vector2(50, 50), new Vector2(40, 150), false));
        }

        [Fact]
        public void UnreachableTargetLeadsToTheNearestReachableCorner()
        {
            // Two separate outlines, neither a hole; the second square spans x 200..300 and y
            // 20..120 and shares no edge with the first.
            Floor floor = FloorOf(
                Outline(false, 0, 0, 100, 0, 100, 100, 0, 100),
                Outline(false, 200, 20, 300, 20, 300, 120, 200, 120));

            // (250,60) lies only in the second square, so no path reaches it; corner (100,100) is
            // about 155 away ((150,40) apart) against about 162 for (100,0) ((150,60) apart), so
            // the path ends at (100,100).
            List<Vector2> path = floor.GetPath(new Vector2(50, 50), new Vector2(250, 60), true);

            Assert.Equal(new[] { new Vector2(50, 50), new Vector2(100, 100) }, path);
        }
    }

    public class WalkBoxLookupTests
    {
        /// <summary>
        /// Corners run (left,0), (right,0), (right,100), (left,100), giving a rectangle x
        /// left..right, y 0..100; each box is walkable, and enabled unless asked otherwise.
        /// </summary>
        private static WalkBox Box(string id, int left, int right, bool enabled = true)
        {
            return new WalkBox
            {
                id = id, isEnabled = enabled, isWalkable = true,
                x1 = left, y1 = 0, x2 = right, y2 = 0, x3 = right, y3 = 100, x4 = left, y4 = 100
            };
        }

        private static Room RoomWithBoxes()
        {
            Room room = new Room();
            // A covers x 0..100 and B covers 50..150, overlapping at 50..100; C covers both but is
            // disabled. Array order gives the indexes 0, 1 and 2.
            room.WalkBoxes = new[] { Box("A", 0, 100), Box("B", 50, 150), Box("C", 0, 150, false) };
            return room;
        }

        [Fact]
        public void BoxesHoldingAPointAreListedInOrderAndDisabledOnesOnlyOnRequest()
        {
            Room room = RoomWithBoxes();

            // x 75 lies in A and B; passing true leaves out the disabled C.
            Assert.Equal(new[] { "A", "B" }, room.GetWalkBoxesIn(75, 50, true));
            Assert.Equal(new[] { "A", "B", "C" }, room.GetWalkBoxesIn(75, 50, false));
            // x 100 is A's right edge and still counts as inside A.
            Assert.Equal(new[] { "A", "B" }, room.GetWalkBoxesIn(100, 50, true));
            // x 200 is outside every box, so the list is empty even when disabled boxes are
            // included.
            Assert.Empty(room.GetWalkBoxesIn(200, 50, false));
        }

        [Fact]
        public void WalkBoxIdsMapToTheirIndex()
        {
            Room room = RoomWithBoxes();

            // Both lookups return the box's position in the WalkBoxes array.
            Assert.Equal(1, room.GetWalkBoxIndex("B"));
            Assert.Equal(2, room.GetWBMFromIndex("C"));
            Assert.Equal(-1, room.GetWalkBoxIndex("Z"));
        }

        [Fact]
        public void StartOutsideEveryBoxIsNoneUnlessItMayBeMovedIntoOne()
        {
            Room room = RoomWithBoxes();
            Vector2 start = new Vector2(200, 50);
            Vector2 end = new Vector2(75, 50);

            // With the last argument true the start (200,50), outside every box, is left in place
            // and zoneIn is "none"; zones lists the boxes holding the end (75,50), and dir comes
            // back "Left", with the end lying left of the start.
            room.GetStartandEndBox(out string zoneIn, out string[] zones, out string dir, ref start, ref end, true, true);

            Assert.Equal("none", zoneIn);
            Assert.Equal(new[] { "A", "B" }, zones);
            Assert.Equal("Left", dir);
            Assert.Equal(new Vector2(200, 50), start);

            // start is still (200,50) from the first call; with the last argument false it is
            // moved to (150,50) on B's right edge at the same y, and zoneIn becomes B.
            room.GetStartandEndBox(out zoneIn, out zones, out dir, ref start, ref end, true, false);

            Assert.Equal("B", zoneIn);
            Assert.Equal(new Vector2(150, 50), start);
        }
    }

    public class RoomBinaryTests
    {
        [Fact]
        public void ObjectBlocksFillTheirObjectsAndBlocksOfUnknownObjectsAreSkipped()
        {
            // The written object and the one already in the room share an id; ghost matches
            // nothing in the room.
            GObject written = new GObject("cFadi");
            written.Anims.Add(new AnimFrame { tag = "standDown", x2 = 20, y2 = 40 });
            written.CustomAnims.Add(new CustomAnim { id = "WalkDown" });
            GObject ghost = new GObject("ghost");
            ghost.Anims.Add(new AnimFrame { tag = "lost" });

            MemoryStream stream = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(stream);
            // ghost's block comes first, so the reader must skip a block for an unknown object
            // before it reaches the one it can fill.
            ghost.WriteToBinary(bw);
            written.WriteToBinary(bw);
            // The test expects reading to stop after this int and leave the string that follows
            // unread.
            bw.Write(99999);
            bw.Write("BIN_EOF");
            stream.Position = 0;

            Room room = new Room();
            // A fresh object with the same id and no frames; reading fills this instance, so
            // Objects[0] shows the data afterwards.
            room.Objects.Add(new GObject("cFadi"));
            BinaryReader br = new BinaryReader(stream);
            room.PopulateStaticDataFromBinary(br);

            GObject read = room.Objects[0];
            // Single also proves that ghost's "lost" frame did not land on this object.
            Assert.Equal("standDown", Assert.Single(read.Anims).tag);
            Assert.Equal(40, read.Anims[0].y2);
            Assert.Equal("WalkDown", Assert.Single(read.CustomAnims).id);
            // Reading this string proves the reader consumed exactly the object blocks and the end
            // code.
            Assert.Equal("BIN_EOF", br.ReadString());
        }

        [Fact]
        public void UnknownCodeInARoomThrows()
        {
            MemoryStream stream = new MemoryStream();
            new BinaryWriter(stream).Write(1000);
            stream.Position = 0;

            // Assert.Throws needs the exact type, so the room must throw a plain Exception for a
            // code it doesn't know.
            Assert.Throws<Exception>(() => new Room().PopulateStaticDataFromBinary(new BinaryReader(stream)));
        }
    }
}
