/*
 * Holds a game's rooms, GUIs and sounds together with its run-time state: verb selection, camera
 * limits, screen shake, audio flags, timers and do-once flags. All of it is serialized as XML
 * under a GameContent root, and the numbered ProtoMember fields also go through protobuf-net.
 * Lookups resolve an id step by step from room to object, conversation, option, view, walk box,
 * script, action or variable, and return null as soon as any step finds nothing. The FAST variants
 * use a room-id dictionary built once on first use, while the plain ones scan the room list on
 * every call. A script that no room holds can still resolve to one of a few built-in standard
 * scripts on the GLOBAL room.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using Mivivex.XAGE.dll;

using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Media;

using ProtoBuf;

#endregion Using Directives

namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// XmlInclude lists every derived type that may appear where a base type is declared, so
    /// XmlSerializer can write and read the matching xsi:type; a new subclass stored through a
    /// base-typed member has to be added here.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [XmlInclude(typeof(AItemVariablePos))]
    [XmlInclude(typeof(AItemVarRef))]
    [XmlInclude(typeof(AItemWalkBox))]
    [XmlInclude(typeof(AItemVariable))]
    [XmlInclude(typeof(AItemXY))]
    [XmlRoot("GameContent")]
    [XmlInclude(typeof(AItemScriptCall))]
    [XmlInclude(typeof(AItemOperator))]
    [XmlInclude(typeof(AItemList))]
    [XmlInclude(typeof(VariableList))]
    [XmlInclude(typeof(AItemBracketClose))]
    [XmlInclude(typeof(AItem))]
    [XmlInclude(typeof(AItemExpression))]
    [XmlInclude(typeof(AItemBracketOpen))]
    [XmlInclude(typeof(AItemObject))]
    [XmlInclude(typeof(AItemGUI))]
    [XmlInclude(typeof(AItemBasicBool))]
    [XmlInclude(typeof(AItemAction))]
    [XmlInclude(typeof(AItemRoom))]
    [XmlInclude(typeof(AItemGUIControl))]
    [XmlInclude(typeof(AItemScript))]
    [XmlInclude(typeof(AItemBasicString))]
    [XmlInclude(typeof(AItemBasicRGBA))]
    [XmlInclude(typeof(AItemCondition))]
    [XmlInclude(typeof(AItemConversationOption))]
    [XmlInclude(typeof(AItemConversation))]
    [XmlInclude(typeof(AItemBasicInt))]
    [XmlInclude(typeof(AItemBasicFloat))]
    [XmlInclude(typeof(AItemBasicByte))]
    public class GameContent : IGameContent
    {

        #region Constants

        // FILENAMES
        public const string zipGameContentFilename = "game.zip";
        /// <summary>
        /// Archive names sit beside the game archive name, one each for textures, audio and voice.
        /// </summary>
        public const string zipTexturesFilename = "graphics.zip";
        public const string zipAudioFilename = "audio.zip";
        public const string zipVoiceFilename = "voice.zip";

        // FOLDERS
        // -General
        public const string cParentFolderBackups = @"Code Backup\";

        // -Art
        public const string cParentFolderArt = @"Art\";
        /// <summary>
        /// Every subfolder path includes its parent folder and ends in a backslash, so a file name
        /// can be appended directly.
        /// </summary>
        public const string cCharactersFolder = @"Art\Characters\";
        public const string cRoomsFolder = @"Art\Rooms\";
        public const string cFontsFolder = @"Art\Fonts\";
        public const string cMenuFolder = @"Art\Menu\";

        // -Audio
        public const string cParentFolderAudio = @"Audio\";
        public const string cSoundsFolder = @"Audio\Sounds\";
        public const string cMusicFolder = @"Audio\Music\";
        public const string cVoiceFolder = @"Audio\Voice\";
        public const string cOggMusicFolder = @"Audio\OggMusic\";
        /// <summary>
        /// Unlike its neighbours, this path does not start under the Audio folder.
        /// </summary>
        public const string cWmaMusicFolder = @"WmaMusic\";

        // -Code
        public const string cParentFolderCode = @"Code\";
        public const string cCodeGameFolder = @"Code\Game\";
        public const string cCodeIntroFolder = @"Code\Intro\";
        public const string cCodeCreditsFolder = @"Code\Credits\";
        public const string cCodeTutorialFolder = @"Code\Tutorial\";
        public const string cCodeMenuFolder = @"Code\Menu\";

        // GAME STATUSES
        public const string cStatusPlay = "";
        /// <summary>
        /// Status strings for cut scenes and conversations; cutSceneStatus below holds a status
        /// value.
        /// </summary>
        public const string cStatusCutScenePlayerActive = "CUTSCENEPLAYERACTIVE";
        public const string cStatusConversation = "CONVERSATION";

        /// <summary>
        /// Screen-position names are matched by exact string, spaces and case included.
        /// </summary>
        public const string cPositionCentre = "Centre";
        public const string cPositionTopLeft = "Top Left";
        public const string cPositionBottomLeft = "Bottom Left";
        public const string cPositionTopRight = "Top Right";
        public const string cPositionBottomRight = "Bottom Right";

        #endregion Constants

        /// <summary>
        /// protobuf-net identifies each member by its tag number, not by its name or place in the
        /// class, so tags must stay unchanged for existing binary saves to load.
        /// </summary>
        [ProtoMember(2000)]
        public string cutSceneStatus = "";
        /// <summary>
        /// Set when a cut scene is to be skipped; it is saved with the game state.
        /// </summary>
        [ProtoMember(2001)]
        public bool cutSceneSkip = false;


        //All persistent
        [ProtoMember(2002)]
        public string verb;
        /// <summary>
        /// The selected verb is kept apart from verb, so both can be stored and restored
        /// independently.
        /// </summary>
        [ProtoMember(2003)]
        public string selectedverb;
        [ProtoMember(2004)]
        public string highlight;
        /// <summary>
        /// Each highlighted or selected object is kept as a pair of display name and id; the fields
        /// ending in 2 hold a second object, for two-object verbs.
        /// </summary>
        [ProtoMember(2005)]
        public string highlightID;
        [ProtoMember(2006)]
        public string highlightalternative;
        [ProtoMember(2007)]
        public string selectedObjectName;
        [ProtoMember(2008)]
        public string selectedObjectID;
        [ProtoMember(2009)]
        public string selectedObjectName2;
        [ProtoMember(2010)]
        public string selectedObjectID2;
        [ProtoMember(2011)]
        public bool verbclick = false;
        /// <summary>
        /// Background offsets are in pixels; backgroundDesiredOffsetX is the target that the
        /// horizontal offset is brought towards while backgroundScroll is set.
        /// </summary>
        [ProtoMember(2012)]
        public int backgroundOffsetX = 0;
        [ProtoMember(2013)]
        public int backgroundOffsetY = 0;
        [ProtoMember(2014)]
        public int backgroundDesiredOffsetX = 0;
        [ProtoMember(2015)]
        public bool backgroundScroll;

        /// <summary>
        /// These three ids name the room, object and conversation of the active conversation, the
        /// same three keys that GETConversation takes.
        /// </summary>
        [ProtoMember(2050)]
        public string convRoomRef = null;
        [ProtoMember(2051)]
        public string convObjectRef = null;
        [ProtoMember(2052)]
        public string convRef = null;
        /// <summary>
        /// convResumer is a separate Interruptor from the general interruptor field further down.
        /// </summary>
        [ProtoMember(2053)]
        public Interruptor convResumer = null;

        /// <summary>
        /// The camera follows the object named by these room and object ids, bounded by the min and
        /// max limits.
        /// </summary>
        [ProtoMember(2060)]
        public string cameraRoomRef = null;
        [ProtoMember(2061)]
        public string cameraObjectRef = null;
        [ProtoMember(2062)]
        public int cameraMinX = 0;
        /// <summary>
        /// Tags 2063 and 2064 are swapped relative to the order of declaration; only the tag number
        /// matters to protobuf-net.
        /// </summary>
        [ProtoMember(2064)]
        public int cameraMaxX = 99999;
        [ProtoMember(2063)]
        public int cameraMinY = 0;
        [ProtoMember(2065)]
        public int cameraMaxY = 99999;
        /// <summary>
        /// Distance from the screen centre along X, taken as the trigger length for camera
        /// scrolling.
        /// </summary>
        [ProtoMember(2066)]
        public int cameraScrollTriggerLengthFromCentreX = 50;

        /// <summary>
        /// XmlArray and XmlArrayItem shorten the stored names, so in XML the list is written as
        /// doOnceList with dOLI entries.
        /// </summary>
        [XmlArrayItem(ElementName = "dOLI"), XmlArray(ElementName = "doOnceList"), ProtoMember(2070)]
        public List<string> doOnceList;
        /// <summary>
        /// A Song cannot be written as XML, so XmlIgnore keeps it out; the id fields below are what
        /// gets saved.
        /// </summary>
        [XmlIgnore]
        public Song currentXnbSong;
        [ProtoMember(2071)]
        public bool currentSongPaused = false;
        [ProtoMember(2072)]
        public bool soundsPaused = false;
        [ProtoMember(2073)]
        public string currentLoadedSongID;
        [ProtoMember(2074)]
        public string currentPlayingSongID;
        /// <summary>
        /// These pause flags are kept separately from the XNA song and sound flags above.
        /// </summary>
        [ProtoMember(2075)]
        public bool currentSDLNETSongPaused = false;
        [ProtoMember(2076)]
        public bool SDLNETSoundsPaused = false;

        /// <summary>
        /// Screen shake state: the int fields hold delay, strength, total length and the current X
        /// and Y offset, the bools hold the current direction, and the float fields track elapsed
        /// time against the next step and the full length.
        /// </summary>
        [ProtoMember(2080)]
        public bool isScreenShaking = false;
        [ProtoMember(2081)]
        public int screenShakeDelay = 0;
        [ProtoMember(2082)]
        public int screenShakeFerocity = 0;
        [ProtoMember(2083)]
        public int screenShakeLength = 0;
        [ProtoMember(2084)]
        public int screenShakeXpos = 0;
        [ProtoMember(2085)]
        public int screenShakeYpos = 0;
        [ProtoMember(2086)]
        public bool screenShakeXLeft;
        [ProtoMember(2087)]
        public bool screenShakeYUp;
        [ProtoMember(2088)]
        public bool screenShakeDirectionVertical;
        [ProtoMember(2089)]
        public float fScreenShakeElapsed = 0.0f;
        [ProtoMember(2090)]
        public float fScreenShakeNextStep = 0.0f;
        [ProtoMember(2091)]
        public float fScreenShakeTotalLength = 0.0f;

        /// <summary>
        /// Master volumes for music and sounds are saved with the game state.
        /// </summary>
        [ProtoMember(2098)]
        public float MasterMusicVolume;
        [ProtoMember(2099)]
        public float MasterSoundVolume;
        
        [ProtoMember(2100)]
        public Interruptor interruptor = null;

        /// <summary>
        /// Timers start as null and are created on demand by GetOrCreateTimer.
        /// </summary>
        [ProtoMember(2110)]
        public List<GTimer> Timers = null;

        //Performance - non-persistent
        private Dictionary<string, int> fastRoomIndexDictionary;

        /// <summary>
        /// The backing list is private, so sounds are reached through the Sounds array copy or the
        /// methods below.
        /// </summary>
        private List<Sound> soundlist = new List<Sound>();
        [XmlIgnore]
        public Sound[] Sounds
        {
            // The getter hands back a new array copy, so changing the array does not change the
            // stored sounds; use AddSound or DeleteSound instead.
            get
            {
                Sound[] sounds = new Sound[soundlist.Count];
                soundlist.CopyTo(sounds);
                return sounds;
            }
            set
            {
                // A null assignment is ignored rather than clearing the list; any other array
                // replaces the whole contents.
                if (value == null) return;
                soundlist.Clear();
                foreach (Sound sound in value)
                    soundlist.Add(sound);
            }
        }

        #region Sounds XML Serialization

        //Sound Data General Methods
        public void AddSound(string ID, SoundEffect s)
        {
            soundlist.Add(new Sound(ID, s));
        }
        /// <summary>
        /// index is a position in the sound list, as returned by GetSoundIndex; it must lie from 0
        /// to count minus one.
        /// </summary>
        public void DeleteSound(int index)
        {
            soundlist.RemoveAt(index);
        }
        public void DeleteAllSounds()
        {
            soundlist.Clear();
        }
        public int GetSoundIndex(string ID)
        {
            // The ids are compared as exact, case-sensitive strings, and the result is the
            // position of the first match, or -1 when no sound has that id.
            Sound[] sounds = new Sound[soundlist.Count];
            soundlist.CopyTo(sounds);

            int returnVal = 0;
            foreach (Sound sound in sounds)
            {
                if (sound.id == ID)
                    return returnVal;
                returnVal++;
            }
            return -1;
        }
        #endregion Sounds XML Serialization

        #region Room Data
        /// <summary>
        /// GUIs is a public list serialized directly, unlike rooms, which go through the Rooms
        /// array property.
        /// </summary>
        public List<GUI> GUIs = new List<GUI>();
        /// <summary>
        /// The parameterless constructor creates this list; the editor constructor creates it
        /// through InitGC.
        /// </summary>
        List<Room> roomlist;
        [XmlAttribute("version")]
        public Single version;

        /// <summary>
        /// version and startScript are written as attributes on the GameContent root element rather
        /// than as child elements.
        /// </summary>
        [XmlAttribute("startScript")]
        public String startScript;

        /// <summary>
        /// XmlElement with no wrapper writes each room as a repeated Room element straight under
        /// the root; on load XmlSerializer hands the array to the setter.
        /// </summary>
        [XmlElement("Room")]
        public Room[] Rooms
        {
            get
            {
                // Every read of Rooms builds a new array, so code that indexes Rooms[...] several
                // times makes a copy each time; the lookups that use roomlist avoid this.
                Room[] rooms = new Room[roomlist.Count];
                roomlist.CopyTo(rooms);
                return rooms;
            }
            set
            {
                // A null array leaves the current rooms in place; anything else replaces all of
                // them.
                if (value == null) return;
                roomlist.Clear();
                foreach (Room room in value)
                    roomlist.Add(room);
            }
        }
        #endregion

        #region Room Data General Methods
        /// <summary>
        /// Adding, deleting or inserting rooms does not update fastRoomIndexDictionary; call
        /// CreateFastRoomIndexDictionary afterwards before using the FAST lookups.
        /// </summary>
        public void AddRoom(Room item)
        {
            roomlist.Add(item);
        }
        public void DeleteRoom(int index)
        {
            roomlist.RemoveAt(index);
        }
        public void InsertRoom(int index, Room item)
        {
            roomlist.Insert(index, item);
        }
        /// <summary>
        /// A linear scan with exact string equality returns the first room whose id matches, or -1;
        /// the FAST dictionary also keeps the first index for duplicate ids, so both lookups agree.
        /// </summary>
        public int GetRoomIndex(string ID)
        {
            int returnVal = 0;
            foreach (Room room in roomlist)
            {
                if (room.id == ID)
                    return returnVal;
                returnVal++;
            }
            return -1;
        }
        public string[] GetRoomIDList(bool includeGlobal)
        {
            List<string> list = new List<string>();
            foreach (Room room in Rooms)
            {
                // When includeGlobal is false, only the room with id GLOBAL is left out, so with
                // rooms GLOBAL, Hall and Attic the result is Hall and Attic.
                if (includeGlobal || (!includeGlobal && (room.id != "GLOBAL")))
                {
                    list.Add(room.id);
                }
            }
            return list.ToArray();
        }
        public string GetRoomTextureID(string roomID)
        {
            string returnVal = string.Empty;
            // An empty room id, or an id with no matching room, yields an empty string rather than
            // null.
            if (roomID != String.Empty)
            {
                int index = GetRoomIndex(roomID);
                if (index >= 0)
                    returnVal = Rooms[index].textureRef;
            }
            return returnVal;
        }
        #endregion

        #region Character Methods
        public void RemovePlayer()
        {
            // This assumes a room with id GLOBAL exists; GetRoomIndex would return -1 otherwise
            // and the array access would throw.
            int index = GetRoomIndex("GLOBAL");
            Room globalRoom = Rooms[index];
            foreach (GObject obj in globalRoom.Objects)
            {
                // Only objects flagged as characters are touched, and every one of them loses the
                // player flag, so afterwards no character in GLOBAL is the player.
                if (obj.isCharacter)
                {
                    obj.isPlayer = false; 
                }
            }
        }
        #endregion

        #region GUI Data General Methods
        public int GetGUIIndex(string ID)
        {
            int returnVal = 0;
            foreach (GUI gui in GUIs)
            {
                if (gui.id == ID)
                    return returnVal;
                returnVal++;
            }
            return -1;
        }
        #endregion

        #region Dialogue Data General Methods
        /// <summary>
        /// Resolves room, then object in that room, then conversation on that object, returning
        /// null at the first id that does not match.
        /// </summary>
        public Conversation GETConversation(string roomID, string characterID, string conversationID)
        {
            int roomIndex = GetRoomIndex(roomID);
            if (roomIndex >= 0)
            {
                int objectIndex = Rooms[roomIndex].GetObjectIndex(characterID);
                if (objectIndex >= 0)
                {
                    int conversationIndex = Rooms[roomIndex].Objects[objectIndex].GetConversationIndex(conversationID);
                    if (conversationIndex >= 0)
                    {
                        return Rooms[roomIndex].Objects[objectIndex].Conversations[conversationIndex];
                    }
                }
            }
            return null;
        }
        #endregion

        #region Get Methods
        /// <summary>
        /// The AItem overloads in this region unwrap the ids stored in a script item and pass a
        /// null item through as a null result.
        /// </summary>
        public Room GETRoom(AItemRoom item)
        {
            if (item == null) return null;
            return GETRoom(item.roomID);
        }
        public Room GETRoom(string roomID)
        {
            int roomIndex = GetRoomIndex(roomID);
            if (roomIndex >= 0)
            {
                return roomlist[roomIndex];
            }
            else
                return null;
        }

        /// <summary>
        /// This matches the room's IntIndex value, not its position in the list, so it can differ
        /// from GetRoomIndex.
        /// </summary>
        public Room GETRoom(int intID)
        {
            foreach (Room room in Rooms)
                if (room.IntIndex == intID)
                    return room;

            return null;
        }

        public GUI GETGUI(AItemGUI item)
        {
            if (item == null) return null;
            return GETGUI(item.guiID);
        }
        public GUI GETGUI(string guiID)
        {
            int guiIndex = GetGUIIndex(guiID);
            if (guiIndex >= 0)
            {
                return GUIs[guiIndex];
            }
            else
                return null;
        }

        public GUIControl GETGUIControl(AItemGUIControl item)
        {
            if (item == null) return null;
            return GETGUIControl(item.guiID, item.controlID);
        }
        /// <summary>
        /// The control is looked up by string id inside the GUI; GETGUIControlByIntID below does
        /// the same with an int id.
        /// </summary>
        public GUIControl GETGUIControl(string guiID, string controlID)
        {
            GUI g = GETGUI(guiID);
            if (g != null)
            {
                int controlIndex = g.GetControlIndex(controlID);
                if (controlIndex >= 0)
                {
                    return g.controls[controlIndex];
                }
            }
            return null;
        }

        public GUIControl GETGUIControlByIntID(string guiID, int intID)
        {
            GUI g = GETGUI(guiID);
            if (g != null)
            {
                int controlIndex = g.GetControlIndex(intID);
                if (controlIndex >= 0)
                {
                    return g.controls[controlIndex];
                }
            }
            return null;
        }

        public GObject GETObjChar(AItemObject item)
        {
            if (item == null) return null;
            return GETObjChar(item.roomID, item.objectID);
        }
        public GObject GETObjChar(string roomID, string characterID)
        {
            int roomIndex = GetRoomIndex(roomID);
            if (roomIndex >= 0)
            {
                int objectIndex = roomlist[roomIndex].GetObjectIndex(characterID);
                if (objectIndex >= 0)
                {
                    return roomlist[roomIndex].GetObject(objectIndex);
                }
            }
            return null;
        }

        /// <summary>
        /// A real object found in the room always wins; only when none exists is the LOCAL wrapper
        /// considered.
        /// </summary>
        public GObject GETObjCharIncLocal(string roomID, string characterID, Script script)
        {
            GObject obj = GETObjChar(roomID, characterID);
            if (obj != null) 
                return obj;
            else
            {
                if (script != null)
                {
                    //if room is local
                    if ((roomID == "LOCAL") || ((characterID.ToUpper()) == "LOCAL VARIABLES"))
                    {

                        // The wrapper is a new GObject with no room, so its variables are reached
                        // by the usual object-variable code but it is never added to any room.
                        GObject fudgey = new GObject("fudgey");

                        fudgey.Variables = script.Variables;

                        return fudgey;

                    }

                }
                return null;  

            }
        }

        public GObject GETObjCharIncLocal(AItemObject item, Script script)
        {
            if (item == null) return null;
            return GETObjCharIncLocal(item.roomID, item.objectID, script);
        }

        /// <summary>
        /// Resolves the special ids first: in GLOBAL, PLAYER gives the current player and THIS
        /// gives the passed object, so a stored object with either id is never returned by this
        /// method.
        /// </summary>
        public GObject GETObjCharIncPlayer(string roomID, string characterID, GObject THIS, Script script)
        {
            if (roomID == "GLOBAL")
            {
                if (characterID == "PLAYER")
                    return Game1.PLAYER;
                if (characterID == "THIS")
                    return THIS;
            }

            //if room is local
            if ((roomID == "LOCAL") || (characterID == "LOCAL VARIABLES"))
            {
                if (script != null)
                {
                    // The wrapper comes from the GObject pool rather than being newly built, and
                    // its id and Variables are set on each use.
                    GObject fudgey = GObject.GetNextFromPool();
                    fudgey.id = "fudgey";
                    fudgey.Variables = script.Variables;
                    return fudgey;
                }
            }

            // The final lookup goes through the static Game1.GC instance, not necessarily this
            // one, and uses the FAST room dictionary.
            return Game1.GC.GETObjCharFAST(roomID, characterID);
        }

        public GView GETView(string roomID, string objectID, string viewID)
        {
            // The room is checked first; GETObjChar then repeats the room lookup when it resolves
            // the object.
            Room r = GETRoom(roomID);
            if (r != null)
            {
                GObject obj = GETObjChar(roomID, objectID);
                if (obj != null)
                {
                    int viewIndex = obj.GetViewIndex(viewID);
                    if (viewIndex >= 0)
                    {
                        return obj.Views[viewIndex];
                    }
                }
            }
            return null;
        }

        public WalkBox GETWalkBox(AItemWalkBox item)
        {
            if (item == null) return null;
            return GETWalkBox(item.roomID, item.walkBoxID);
        }
        public WalkBox GETWalkBox(string roomID, string walkBoxID)
        {
            int roomIndex = GetRoomIndex(roomID);
            if (roomIndex >= 0)
            {
                int walkBoxIndex = Rooms[roomIndex].GetWalkBoxIndex(walkBoxID);
                if (walkBoxIndex >= 0)
                {
                    return Rooms[roomIndex].WalkBoxes[walkBoxIndex];
                }
            }
            return null;
        }

        public Script GETScript(AItemScript item)
        {
            if (item == null) return null;
            return GETScript(item.roomID, item.scriptID);
        }
        /// <summary>
        /// Null ids return null at once; otherwise a missing room or missing script falls back to
        /// the standard scripts, so a GLOBAL script with a standard name such as RANDOM takes
        /// precedence over the built-in one.
        /// </summary>
        public Script GETScript(string roomID, string scriptID)
        {
            if (roomID == null || scriptID == null) return null;

            int roomIndex = GetRoomIndex(roomID);
            if (roomIndex >= 0)
            {
                int scriptIndex = roomlist[roomIndex].GetScriptIndex(scriptID);
                if (scriptIndex >= 0)
                {
                    return roomlist[roomIndex].GetScript(scriptIndex);
                }
            }

            //IF HERE, THEN THERE IS SOMETHING GLOBALLY SCOPED, SCRIPTSTANDARD, WHICH ARE IN GLOBAL ROOM BUT NOT STANDARD SCRIPT
            return GETScriptStandard(roomID, scriptID);

        }

        /// <summary>
        /// Only the GLOBAL room id has standard scripts; for example GETScriptStandard("GLOBAL",
        /// "DOONCE") returns a pooled ScriptStandard with id DOONCE and a single $ONCEID parameter,
        /// and any other id returns null.
        /// </summary>
        public Script GETScriptStandard(string roomID, string scriptID)
        {
            if (roomID == "GLOBAL")
            {
                // The object comes from a pool and gets its id and parameters added on each call.
                ScriptStandard scriptStandard = ScriptStandard.GetNextFromPool();

                switch (scriptID)
                {
                    case "RANDOM":
                        scriptStandard.id = "RANDOM";
                        scriptStandard.AddParameter("$LOWERLIMIT", "N");
                        scriptStandard.AddParameter("$UPPERLIMIT", "N");
                        return scriptStandard;
                    case "TIMEREXP":
                        scriptStandard.id = "TIMEREXP";
                        scriptStandard.AddParameter("$TIMERID", "S");
                        return scriptStandard;
                    case "DOONCE":
                        scriptStandard.id = "DOONCE";
                        scriptStandard.AddParameter("$ONCEID", "S");
                        return scriptStandard;
                    case "GETSAVEID":
                        scriptStandard.id = "GETSAVEID";
                        scriptStandard.AddParameter("$SAVE POSITION", "N");
                        return scriptStandard;
                    case "HASINV":
                        scriptStandard.id = "HASINV";
                        scriptStandard.AddParameter("$CHARACTER", "S");
                        scriptStandard.AddParameter("$INVENTORY", "S");
                        return scriptStandard;
                    default:
                        break;
                }
            }
            
            return null;            
        }

        public GAction GETAction(string roomID, string scriptID, int actionIndex)
        {
            int roomIndex = GetRoomIndex(roomID);
            if (roomIndex >= 0)
            {
                int scriptIndex = roomlist[roomIndex].GetScriptIndex(scriptID);
                if (scriptIndex >= 0)
                {
                    Script s = roomlist[roomIndex].GetScript(scriptIndex);
                    // An actionIndex at or past the end of the script's action list gives null
                    // instead of throwing.
                    if (s.Actions.Count > actionIndex)
                    {
                        return s.Actions[actionIndex];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The object item supplies room and character ids, and the option item supplies
        /// conversation and option ids, and the four are passed to the string overload.
        /// </summary>
        public Script GETConversationOption(AItemObject obj, AItemConversationOption item)
        {
            if (obj == null || item == null) return null;
            return GETConversationOption(obj.roomID, obj.objectID, item.conversationID, item.optionID);
        }

        /// <summary>
        /// Walks room, object, conversation and option by id, stopping with null at the first one
        /// not found.
        /// </summary>
        public COption GETConversationOption(string roomID, string characterID, string conversationID, string optionID)
        {
            int roomIndex = GetRoomIndex(roomID);
            if (roomIndex >= 0)
            {
                int objIndex = Rooms[roomIndex].GetObjectIndex(characterID);
                if (objIndex >= 0)
                {
                    int convIndex = Rooms[roomIndex].Objects[objIndex].GetConversationIndex(conversationID);
                    if (convIndex >= 0)
                    {
                        int optionIndex = Rooms[roomIndex].Objects[objIndex].Conversations[convIndex].GetConversationOptionIndex(optionID);
                        if (optionIndex >= 0)
                        {
                            return Rooms[roomIndex].Objects[objIndex].Conversations[convIndex].COptions[optionIndex];
                        }
                    }
                }
            }
            return null;
        }

        public GAction GETConversationOptionAction(string roomID, string characterID, string conversationID, string optionID, int actionIndex)
        {
            int roomIndex = GetRoomIndex(roomID);
            if (roomIndex >= 0)
            {
                int objIndex = Rooms[roomIndex].GetObjectIndex(characterID);
                if (objIndex >= 0)
                {
                    int convIndex = Rooms[roomIndex].Objects[objIndex].GetConversationIndex(conversationID);
                    if (convIndex >= 0)
                    {
                        int optionIndex = Rooms[roomIndex].Objects[objIndex].Conversations[convIndex].GetConversationOptionIndex(optionID);
                        // The option must exist and have more than actionIndex actions; both tests
                        // sit in one condition, so the action list is only read once the option
                        // index is non-negative.
                        if ((optionIndex >= 0) && (Rooms[roomIndex].Objects[objIndex].Conversations[convIndex].COptions[optionIndex].Actions.Count > actionIndex))
                        {
                            return Rooms[roomIndex].Objects[objIndex].Conversations[convIndex].COptions[optionIndex].Actions[actionIndex];
                        }
                    }
                }
            }
            return null;
        }

        public Variable GETVariable(string roomID, string objectID, string variableID)
        {
            GObject obj = GETObjChar(roomID, objectID);
            if (obj != null)
            {
                int varIndex = obj.GetVariableIndex(variableID);
                // When the exact id is not found, the lookup is retried with the first character
                // of Variable.prefix stripped from both ends of the id, so an id given with or
                // without that prefix still finds the variable.
                if (varIndex < 0)
                    varIndex = obj.GetVariableIndex(variableID.Trim(Variable.prefix[0]));

                if (varIndex >= 0)
                {
                    return obj.Variables[varIndex];
                }
            }
            return null;
        }

        #endregion Get Methods

        #region Fast Get Methods
        //Fast methods should not be used for anything but reading global id info - get methods can be used for everything else

        public IObject GetObject(string roomID, string objectID)
        {
            // The interface getters below mostly return the same GObject found by the fast lookup,
            // typed as whichever interface the caller asked for.
            return GETObjCharFAST(roomID, objectID);
        }

        public IWalkBehind GetWalkBehind(string roomID, string characterID)
        {
            return GETObjCharFAST(roomID, characterID);
        }

        public IHotSpot GetHotspot(string roomID, string objectID)
        {
            return GETObjCharFAST(roomID, objectID);
        }

        public ICharacter GetCharacter(string roomID, string characterID)
        {
            return GETObjCharFAST(roomID, characterID);
        }

        /// <summary>
        /// intIndex is a position in the GLOBAL room's object list, and the GLOBAL room must exist,
        /// since a null room here would throw.
        /// </summary>
        public ICharacter GetCharacter(int intIndex)
        {
            Room globalRoom = GETRoom("GLOBAL");
            return globalRoom.Objects[intIndex];
        }

        public IGUI GetGUI(string GuiID)
        {
            return GETGUI(GuiID);
        }

        public IDialog GetDialogue(string roomID, string characterID, string dialogueID)
        {
            return GETConversation(roomID, characterID, dialogueID);
        }

        public IInventoryItem GetInventoryItem(string inventoryID)
        {
            // Inventory items are looked up as objects of the GLOBAL room, by the non-fast scan.
            return GETObjChar("GLOBAL", inventoryID);

        }

        /// <summary>
        /// Same result as GETObjChar, but the room comes from the cached dictionary and the object
        /// from the room's own FAST index.
        /// </summary>
        public GObject GETObjCharFAST(string roomID, string characterID)
        {
            int roomIndex = GetRoomIndexFAST(roomID);
            if (roomIndex >= 0)
            {
                int objectIndex = roomlist[roomIndex].GetObjectIndexFAST(characterID);
                if (objectIndex >= 0)
                {
                    return roomlist[roomIndex].GetObject(objectIndex);
                }
            }
            return null;
        }

        public int GetRoomIndexFAST(string ID)
        {

            // The dictionary is built once on first use and then reused; it reflects the room list
            // as it was at that moment.
            if (fastRoomIndexDictionary == null)
                CreateFastRoomIndexDictionary();

            int returnValue = -1;
            // TryGetValue leaves returnValue at 0 on a miss, so the explicit -1 branch is what
            // signals not found.
            if (fastRoomIndexDictionary.TryGetValue(ID, out returnValue))
                return returnValue;
            else
                return -1;
        }

        /// <summary>
        /// Maps each room id to its list position, so after rooms GLOBAL, Hall and Attic, Hall maps
        /// to 1.
        /// </summary>
        public void CreateFastRoomIndexDictionary()
        {
            fastRoomIndexDictionary = new Dictionary<string, int>();

            int returnVal = 0;
            foreach (Room r in roomlist)
            {
                // On a duplicate id the first room keeps its entry, but the counter still
                // advances, so later rooms keep their true positions.
                if (!fastRoomIndexDictionary.ContainsKey(r.id))
                {
                    fastRoomIndexDictionary.Add(r.id, returnVal);
                }
                else
                {
                    Console.Write("");
                }
                returnVal++;
            }
        }


        public Script GETScriptFAST(AItemScript item)
        {
            if (item == null) return null;
            return GETScriptFAST(item.roomID, item.scriptID);
        }

        /// <summary>
        /// Mirrors GETScript but uses the FAST room and script indexes, with the same fallback to
        /// the standard scripts.
        /// </summary>
        public Script GETScriptFAST(string roomID, string scriptID)
        {
            if (roomID == null || scriptID == null) return null;

            int roomIndex = GetRoomIndexFAST(roomID);
            if (roomIndex >= 0)
            {
                int scriptIndex = roomlist[roomIndex].GetScriptIndexFAST(scriptID);
                if (scriptIndex >= 0)
                {
                    return roomlist[roomIndex].GetScript(scriptIndex);
                }
            }

            //IF HERE, THEN THERE IS SOMETHING GLOBALLY SCOPED, SCRIPTSTANDARD, WHICH ARE IN GLOBAL ROOM BUT NOT STANDARD SCRIPT
            return GETScriptStandard(roomID, scriptID);
        }

        #endregion Fast Get Methods

        #region General Methods

        /// <summary>
        /// The overrides set XmlIgnore to false on GObject's Anims, CustomAnimsArrayForXML and
        /// Views, replacing whatever XML attributes those members declare, so this serializer
        /// writes them as well. A serializer built with overrides produces a new generated assembly
        /// on each construction, so one instance should be kept and reused.
        /// </summary>
        public static XmlSerializer CreateFullSerializer()
        {
            XmlAttributeOverrides ovrs = new XmlAttributeOverrides();

            // Each member gets its own new XmlAttributes instance.
            XmlAttributes attrs = new XmlAttributes();
            attrs.XmlIgnore = false;
            ovrs.Add(typeof(GObject), "Anims", attrs);

            attrs = new XmlAttributes();
            attrs.XmlIgnore = false;
            ovrs.Add(typeof(GObject), "CustomAnimsArrayForXML", attrs);

            attrs = new XmlAttributes();
            attrs.XmlIgnore = false;
            ovrs.Add(typeof(GObject), "Views", attrs);

            return new XmlSerializer(typeof(GameContent), ovrs);
        }

        #region Backup
        public static XmlSerializer FullGameContentXmlSerializer;
        #endregion Backup
        #endregion General Methods

        #region Binaries
        /// <summary>
        /// The stream holds a sequence of room ids, each followed by that room's own data, and ends
        /// with the string BIN_EOF. An id with no matching room reads nothing further, so its data
        /// would be read as the next id; the stream must list only rooms that exist.
        /// </summary>
        public void PopulateStaticDataFromBinary(System.IO.BinaryReader br)
        {
            for (string s = br.ReadString(); s != "BIN_EOF"; s = br.ReadString())
            {
                Room r = GETRoom(s);
                if (r != null)
                    r.PopulateStaticDataFromBinary(br);
            }
        }
        #endregion Binaries

        #region XAGE Editor

        /// <summary>
        /// XmlSerializer requires a parameterless constructor; this one starts with an empty room
        /// list, which deserialization fills through the Rooms setter.
        /// </summary>
        public GameContent()
        {
            roomlist = new List<Room>();
        }

        /// <summary>
        /// With editorInit true the content starts with a GLOBAL room and a CURSOR GUI; with false
        /// no room list is created here.
        /// </summary>
        public GameContent(bool editorInit)
        {
            if (editorInit)
                InitGC();
        }

        /// <summary>
        /// Builds a new room list holding only the GLOBAL room, so it replaces any rooms already
        /// present.
        /// </summary>
        private void InitGC()
        {
            roomlist = new List<Room>();
            Room r = new Room();
            r.id = "GLOBAL";
            AddRoom(r);

            //Add CURSOR GUI
            GUICursor cursor = new GUICursor();
            cursor.id = "CURSOR";
            GUIs.Add(cursor);
        }
        #endregion XAGE Editor

        public bool TEMP_T4W_Crosshair = false;

        public string GUIConversation = null;

        #region Get/Set Methods

        /// <summary>
        /// Returns true only the first time a given id is seen and false on every later call; for
        /// example DoOnce("door") gives true, then false. Ids are compared case-sensitively, and
        /// the list is saved with the game, so the answer carries across save and load.
        /// </summary>
        public bool DoOnce(string onceID)
        {
            if (doOnceList == null)
                doOnceList = new List<string>();

            if (!doOnceList.Contains(onceID))
            {
                doOnceList.Add(onceID);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Timer ids are compared ignoring case, so "Clock" and "CLOCK" give the same timer; when
        /// none matches, a new timer is created, appended and returned.
        /// </summary>
        public GTimer GetOrCreateTimer(string timerID)
        {
            if (Timers == null)
                Timers = new List<GTimer>();

            foreach (GTimer timer in Timers)
            {
                if (string.Compare(timer.id, timerID, StringComparison.OrdinalIgnoreCase) == 0)
                    return timer;
            }

            GTimer newTimer = new GTimer(timerID);
            Timers.Add(newTimer);
            return newTimer;
        }

        #endregion Get/Set Methods

        #region toString Methods
        /// <summary>
        /// Null or empty input gives an empty string. The .asc text is removed before periods,
        /// since removing periods first would leave asc behind. For example "Intro Script.asc"
        /// becomes "Intro Script", then "Intro_Script", and "Go!" becomes "GoExc"; note that .asc
        /// is removed anywhere in the id, not only at the end.
        /// </summary>
        public static string GetSafeID(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return string.Empty;
            }

            //.asc extention from Adventure Studio AGS import
            string tempID = id.Replace(".asc", "");

            //period and float type from Adventure Studio AGS import
            tempID = tempID.Replace(".", "");

            //general tidy up
            tempID = tempID.Trim();
            tempID = tempID.Replace(" ", "_");
            tempID = tempID.Replace("!", "Exc");

            return tempID;
        }
        #endregion toString Methods

        #region Zip Data Methods
        /// <summary>
        /// TrimStart removes every leading copy of the first prefix character, not just one, and
        /// leaves the end of the string untouched.
        /// </summary>
        public static string TrimPrefix(string variable)
        {
            return variable.TrimStart(Variable.prefix[0]);
        }        
        #endregion Zip Data Methods

    }
}
