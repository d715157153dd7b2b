using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Mivivex.XAGE.dll;
using Mivivex.XAGE.Pathfinding;
using Mivivex.XAGE.Pathfinding.Math;
using ProtoBuf;

namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// A room of the game content: its background, objects, scripts, walk boxes and walk polygons.
    /// Read by XmlSerializer from the GameContent XML; frames, animations and views of its objects
    /// come from the static binary afterwards.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class Room : IRoom
    {
        [XmlAttribute("id")]
        public string id { get; set; }
        public int IntIndex { get; set; }
        public int width { get; set; }
        public int height { get; set; }
        public string textureRef { get; set; }
        public List<string> textureBackgroundIDs { get; set; }
        public string music { get; set; }

        public List<GObject> Objects { get; set; }
        public List<Script> Scripts { get; set; }
        public WalkBox[] WalkBoxes { get; set; }
        public List<Polygon> WalkPolygons { get; set; }

        /// <summary>
        /// ID of the walk polygon used as the floor; saved, so the floor is rebuilt on load.
        /// </summary>
        public string CurrentFloorID { get; set; }
        [XmlIgnore]
        public Floor CurrentFloor { get; set; }

        // Method names in the room's script class.
        public string OnEnter { get; set; }
        public string OnEnterFirstTime { get; set; }
        public string OnAfterFadeIn { get; set; }
        public string OnEveryFrame { get; set; }
        public string OnEveryFrame2 { get; set; }

        public bool alreadyEntered { get; set; }

        // Built on the first FAST look-up and never rebuilt, like GameContent's room cache.
        private Dictionary<string, int> fastObjectIndexDictionary;
        private Dictionary<string, int> fastScriptIndexDictionary;

        /// <summary>
        /// The lists start empty rather than null, so a room without walk boxes or polygons can
        /// be entered.
        /// </summary>
        public Room()
        {
            textureBackgroundIDs = new List<string>();
            Objects = new List<GObject>();
            Scripts = new List<Script>();
            WalkBoxes = new WalkBox[0];
            WalkPolygons = new List<Polygon>();
        }

        #region Objects and Scripts
        public GObject GetObject(int objectIndex)
        {
            return Objects[objectIndex];
        }

        /// <summary>
        /// Linear scan that returns the first match, or -1.
        /// </summary>
        public int GetObjectIndex(string characterID)
        {
            return Objects.FindIndex(o => o.id == characterID);
        }

        public int GetObjectIndexFAST(string characterID)
        {
            if (fastObjectIndexDictionary == null)
                fastObjectIndexDictionary = CreateFastIndexDictionary(Objects.ConvertAll(o => o.id));
            return GetFastIndex(fastObjectIndexDictionary, characterID);
        }

        public Script GetScript(int scriptIndex)
        {
            return Scripts[scriptIndex];
        }

        public int GetScriptIndex(string scriptID)
        {
            return Scripts.FindIndex(s => s.id == scriptID);
        }

        public int GetScriptIndexFAST(string scriptID)
        {
            if (fastScriptIndexDictionary == null)
                fastScriptIndexDictionary = CreateFastIndexDictionary(Scripts.ConvertAll(s => s.id));
            return GetFastIndex(fastScriptIndexDictionary, scriptID);
        }

        /// <summary>
        /// Maps each ID to its first position, so the result matches the linear look-up.
        /// </summary>
        private static Dictionary<string, int> CreateFastIndexDictionary(List<string> ids)
        {
            Dictionary<string, int> dictionary = new Dictionary<string, int>();
            for (int i = 0; i < ids.Count; i++)
                dictionary.TryAdd(ids[i], i);
            return dictionary;
        }

        private static int GetFastIndex(Dictionary<string, int> dictionary, string id)
        {
            int index;
            if (dictionary.TryGetValue(id, out index))
                return index;
            return -1;
        }
        #endregion

        #region Walk Boxes
        public int GetWalkBoxIndex(string walkBoxID)
        {
            return Array.FindIndex(WalkBoxes, w => w.id == walkBoxID);
        }

        /// <summary>
        /// Walk-box IDs are what GetWalkBoxesIn hands out, so the mapping to WalkBoxes is the
        /// index look-up by ID.
        /// </summary>
        public int GetWBMFromIndex(string zoneIn)
        {
            return GetWalkBoxIndex(zoneIn);
        }

        /// <summary>
        /// IDs of the walk boxes whose quad holds the point, in WalkBoxes order; a point on an
        /// edge counts as inside. With enabledOnly, disabled boxes are left out.
        /// </summary>
        public string[] GetWalkBoxesIn(int x, int y, bool enabledOnly)
        {
            List<string> ids = new List<string>();
            foreach (WalkBox w in WalkBoxes)
            {
                if (enabledOnly && !w.isEnabled)
                    continue;
                if (GeometryHelper.Inside(w.Corners, new Vector2(x, y)))
                    ids.Add(w.id);
            }
            return ids.ToArray();
        }

        /// <summary>
        /// zoneIn is the first box holding position1, or "none"; zones are the boxes holding
        /// position2; dir is the facing from position1 to position2. Unless walkAnywhere is set,
        /// a position outside every walkable box is first moved to the nearest point of one.
        /// </summary>
        public void GetStartandEndBox(out string zoneIn, out string[] zones, out string dir, ref Vector2 position1, ref Vector2 position2, bool enabledOnly, bool walkAnywhere)
        {
            if (!walkAnywhere)
            {
                position1 = SnapToWalkBox(position1, enabledOnly);
                position2 = SnapToWalkBox(position2, enabledOnly);
            }

            string[] startZones = GetWalkBoxesIn((int)position1.X, (int)position1.Y, enabledOnly);
            zoneIn = startZones.Length > 0 ? startZones[0] : "none";
            zones = GetWalkBoxesIn((int)position2.X, (int)position2.Y, enabledOnly);
            dir = GObject.GetDirection(position1, position2).ToString();
        }

        private Vector2 SnapToWalkBox(Vector2 position, bool enabledOnly)
        {
            Vector2 closest = position;
            float shortest = float.PositiveInfinity;
            foreach (WalkBox w in WalkBoxes)
            {
                if (!w.isWalkable || (enabledOnly && !w.isEnabled))
                    continue;
                if (GeometryHelper.Inside(w.Corners, position))
                    return position;

                float distance;
                Vector2 point = GeometryHelper.GetClosestPointOnPolygonEdge(w.Corners, position, out distance);
                if (distance < shortest)
                {
                    shortest = distance;
                    closest = point;
                }
            }
            return closest;
        }
        #endregion

        #region Binaries
        /// <summary>
        /// Reads this room's part of the static binary: one block per object as
        /// GObject.WriteToBinary writes it (BIC, id, records, 99999), then 99999 to end the room.
        /// A block for an object the room does not have is read and dropped, so the stream stays
        /// in step.
        /// </summary>
        public void PopulateStaticDataFromBinary(BinaryReader br)
        {
            for (int nextCode = br.ReadInt32(); nextCode != GAction.BIC_ExitCollection; nextCode = br.ReadInt32())
            {
                if (nextCode != GObject.BIC)
                    throw new Exception("Unknown Room Item (from binary) " + nextCode);

                int objectIndex = GetObjectIndex(br.ReadString());
                GObject obj = objectIndex >= 0 ? Objects[objectIndex] : new GObject();
                obj.PopulateStaticDataFromBinary(br);
            }
        }
        #endregion

        #region IRoom
        public int BottomEdge
        {
            get { return NotImplemented.ReturnInt("BottomEdge", false); }
        }

        public int ColorDepth
        {
            get { return NotImplemented.ReturnInt("ColorDepth", false); }
        }

        public int Height
        {
            get { return height; }
        }

        public int LeftEdge
        {
            get { return NotImplemented.ReturnInt("LeftEdge", false); }
        }

        public string[] Messages
        {
            get { return NotImplemented.ReturnGeneric<string[]>("Messages", false); }
        }

        public int MusicOnLoad
        {
            get { return NotImplemented.ReturnInt("MusicOnLoad", false); }
        }

        public int ObjectCount
        {
            get { return Objects.Count; }
        }

        public int RightEdge
        {
            get { return NotImplemented.ReturnInt("RightEdge", false); }
        }

        public int TopEdge
        {
            get { return NotImplemented.ReturnInt("TopEdge", false); }
        }

        public int Width
        {
            get { return width; }
        }

        public string GetTextProperty(string property)
        {
            return NotImplemented.ReturnString("Room.GetTextProperty", false);
        }
        #endregion
    }
}
