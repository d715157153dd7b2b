/*
 * Defines the game's settings object and a few small data records: a game event, the record of an
 * interrupted script, and the give and use triggers that link an object to a script. GameSettings
 * gets its defaults in two passes: field initializers first, then a constructor that sets the base
 * game screen size and copies it into the other screen sizes. The event and trigger classes are
 * marked for protobuf-net and XmlSerializer, and their XmlAttribute names set how they appear in
 * XML. The trigger classes also build readable labels and '~'-separated node tags from their IDs.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Mivivex.XAGE.Global;
using Microsoft.Xna.Framework.Graphics;
using Mivivex.XAGE.dll;
using Microsoft.Xna.Framework.Input;

namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// Holds global configuration for screen sizes, scaling, fonts, input, audio and code
    /// generation, all as public mutable fields.
    /// </summary>
    public class GameSettings
    {
        /// <summary>
        /// These codes match the values used by SilverlightVisualQuality, whose default "H" equals
        /// SL_VQ_H.
        /// </summary>
        public const string SL_VQ_L = "L";
        public const string SL_VQ_M = "M";
        public const string SL_VQ_H = "H";

        /// <summary>
        /// The constructor sets guiYPosition to 144 and backgroundOffsetSpeed to 10.
        /// </summary>
        public int guiYPosition;
        public int backgroundOffsetSpeed;

        #region identifier
        /// <summary>
        /// This is the title that appears in the top bar of windows (ie, on actual desktop.
        /// </summary>
        public string gameID = "MyNewGame";
        #endregion

        #region graphical settings
        /// <summary>
        /// universalScale is one of the factors the constructor multiplies into screenWidth and
        /// screenHeight.
        /// </summary>
        public float universalScale;
        public float universalScaleStep = 0.1f;
        public float menuScale;
        /// <summary>
        /// screenWidth and screenHeight are worked out only once, in the constructor, so changing a
        /// scale or game size afterwards does not update them.
        /// </summary>
        public int screenWidth;
        public int screenHeight;
        /// <summary>
        /// Amount to move the screen by to accomodate for screens with a different width:height ratio compared to the game screen size
        /// </summary>
        public int gameScreenOffsetX;
        /// <summary>
        /// Amount to move the screen by to accomodate for screens with a different width:height ratio compared to the game screen size
        /// </summary>
        public int gameScreenOffsetY;
        /// <summary>
        /// The constructor sets this to 1.
        /// </summary>
        public float unitOfTimeInSeconds;
        public string defaultGuiFont;
        public string defaultDialogueFont;
        #endregion

        public bool autoSelectSingleConversationOption = false;

        public bool FullScreen = false;
        #region input settings
        /// <summary>
        /// Multiplier (per update frame) to apply to the directional gamepad or keyboard arrow keys when the user is holding down the control key to
        /// mover the mouse cursor around.
        /// </summary>
        public float cursorscrollspeed = 4.5F;

        /// <summary>
        /// Thumb stick deadzone
        /// </summary>
        public float deadzone = 0.05F;
        #endregion

        public float talkSpeedPerCharacter = .045f;

        public bool useHalfSizeCoords = false;

        public bool useIntro = false;
        public bool useMenu = false;
        public bool useTutorial = false;
        public bool useCredits = false;

        /// <summary>
        /// The constructor starts each of these widths at gameScreenWidth; each can then be set on
        /// its own.
        /// </summary>
        public int introScreenWidth;
        public int menuScreenWidth;
        public int gameScreenWidth;
        public int tutorialScreenWidth;
        public int creditsScreenWidth;

        public int introScreenHeight;
        public int menuScreenHeight;
        public int gameScreenHeight;
        public int tutorialScreenHeight;
        public int creditsScreenHeight;

        public float introScreenScale;
        public float menuScreenScale;
        public float gameScreenScale;
        public float tutorialScreenScale;
        public float creditsScreenScale;

        /// <summary>
        /// The constructor sets PixelPerfect again, so it stays the default whichever of the two
        /// assignments runs.
        /// </summary>
        public DisplayStyle DisplayStyle = DisplayStyle.PixelPerfect;

        public string SilverlightVisualQuality = "H";
        public bool xageMenu_Use = true;
        public bool xageMenu_UsePause = true;

        public string key = "ChangeToYourOwnLongPassword";
        /// <summary>
        /// The volume to apply to all sounds and music in the game.
        /// Reacts to MinVolume and MaxVolume of global settings.
        /// </summary>
        public float GlobalVolume = 1.0f;
        #region code gen stuff
        /// <summary>
        /// The C# project that will accept the code generation
        /// </summary>
        public string CSharpProject;
        public string BaseFolder;
        public string Namespace;
        public bool UseProtobuild = true;
        #endregion

        /// <summary>
        /// Field initializers run before this body, so any value set both there and here ends up
        /// with the value set here. gameScreenWidth, gameScreenHeight and gameScreenScale must be
        /// set before the lines that copy them into the intro, menu, tutorial and credits fields.
        /// </summary>
        public GameSettings()
        {
            gameScreenWidth = 320;
            introScreenWidth = gameScreenWidth;
            menuScreenWidth = gameScreenWidth;
            tutorialScreenWidth = gameScreenWidth;
            creditsScreenWidth = gameScreenWidth;

            gameScreenHeight = 200;
            introScreenHeight = gameScreenHeight;
            menuScreenHeight = gameScreenHeight;
            tutorialScreenHeight = gameScreenHeight;
            creditsScreenHeight = gameScreenHeight;

            gameScreenScale = 1f;
            introScreenScale = gameScreenScale;
            menuScreenScale = gameScreenScale;
            tutorialScreenScale = gameScreenScale;
            creditsScreenScale = gameScreenScale;

            DisplayStyle = DisplayStyle.PixelPerfect;
            defaultDialogueFont = "default_dialogue";
            defaultGuiFont = "default_verb";

            guiYPosition = 144;

            universalScale = 1f;
            menuScale = 1f;

            unitOfTimeInSeconds = 1;

            useHalfSizeCoords = false;

            // With the defaults this gives 320 * 1 * 1 = 320 wide and 200 * 1 * 1 = 200 high; the
            // cast to int drops any fraction.
            screenWidth = (int)(gameScreenWidth * gameScreenScale * universalScale);
            screenHeight = (int)(gameScreenHeight * gameScreenScale * universalScale);

            useIntro = false;
            useMenu = false;
            useTutorial = false;
            useCredits = false;

            xageMenu_Use = true;
            xageMenu_UsePause = true;
            cursorscrollspeed = 4.5F;
            backgroundOffsetSpeed = 10;
            talkSpeedPerCharacter = .045f;

            SilverlightVisualQuality = "H";
            key = "ChangeToYourOwnLongPassword";
            GlobalVolume = 1.0f;
            UseProtobuild = true;
        }
    }

    /// <summary>
    /// Pairs a numeric event number with the ID of the script it runs; protobuf-net serializes its
    /// public fields, and in XML both are written as attributes.
    /// </summary>
    [ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllPublic)]
    public class GEvent
    {
        [XmlAttribute("No")]
        public int IntID;
        [XmlAttribute("scriptID")]
        public string ScriptID;
        public GEvent()
        {
        }
        public GEvent(int intID, string scriptID)
        {
            IntID = intID;
            ScriptID = scriptID;
        }

        public override string ToString()
        {
            // For example, IntID 3 and ScriptID "open" give "EVENT 3: open".
            return "EVENT " + IntID + ": " + ScriptID;
        }
    }
}

namespace Mivivex.XAGE.dll
{
    /// <summary>
    /// Records an item together with a script ID and an action number. AllFields makes protobuf-net
    /// serialize every field, private ones included.
    /// </summary>
    [ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
    public class Interruptor
    {
        /// <summary>
        /// The initializer means an object made with the parameterless constructor already has an
        /// item, so ToString works on it; the other constructor replaces the item with its
        /// argument.
        /// </summary>
        public AItemObject interruptor = new AItemObject();
        public string runningScriptID;
        public int nextActionNum;

        public Interruptor()
        {
        }

        public Interruptor(AItemObject interruptor, string runningScriptID, int nextActionNumber)
        {
            this.interruptor = interruptor;
            this.runningScriptID = runningScriptID;
            this.nextActionNum = nextActionNumber;
        }

        public override string ToString()
        {
            // Calls ToString on interruptor, so interruptor must not be null here.
            return interruptor.ToString() + " " + runningScriptID + " " + nextActionNum;
        }
    }
}

namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// Links an inventory object ID to the script to run when that object is given; the ID
    /// "default" covers any object that is not wanted.
    /// </summary>
    [ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllPublic)]
    public class OnGive
    {
        [XmlAttribute("ObjectID")]
        public string objectID;
        [XmlAttribute("ScriptID")]
        public string scriptID;

        public OnGive()
        {
        }

        /// <summary>
        /// Copies both IDs from og; og must not be null.
        /// </summary>
        public OnGive(OnGive og)
        {
            objectID = og.objectID;
            scriptID = og.scriptID;
        }

        /// <summary>
        /// Builds an editor label. Only exactly-empty IDs are replaced by placeholders; a null ID
        /// is joined in as nothing.
        /// </summary>
        public string getID
        {
            get
            {
                string objectString = objectID;
                if (objectString == String.Empty)
                    objectString = "<object>";
                string scriptString = scriptID;
                if (scriptString == String.Empty)
                    scriptString = "<script>";
                // For example, objectID "default" with scriptID "grumble" gives "If given an
                // unwanted inventory object run script 'grumble'".
                if (objectString == "default")
                    return "If given an unwanted inventory object run script '" + scriptString + "'";
                else
                    return "If given " + objectString + " run script '" + scriptString + "'";
            }
        }

        /// <summary>
        /// For example, room "hall", character "bob", object "key", script "s1" give
        /// "ONGIVE:hall~bob~key~s1".
        /// </summary>
        public string getNodeTag(string roomID, string characterID)
        {
            return "ONGIVE:" + roomID + "~" + characterID + "~" + objectID + "~" + scriptID;
        }
    }

    /// <summary>
    /// Links a room object or an inventory object or character to the script to run when an item is
    /// used with it.
    /// </summary>
    [ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllPublic)]
    public class OnUse
    {
        [XmlAttribute("RoomObjectID")]
        public string roomObjectID;
        [XmlAttribute("ObjectID")]
        public string objectID;
        [XmlAttribute("RoomScriptID")]
        public string roomScriptID;
        [XmlAttribute("ScriptID")]
        public string scriptID;

        public OnUse()
        {
        }

        /// <summary>
        /// Copies all four IDs from ou; ou must not be null.
        /// </summary>
        public OnUse(OnUse ou)
        {
            roomObjectID = ou.roomObjectID;
            objectID = ou.objectID;
            roomScriptID = ou.roomScriptID;
            scriptID = ou.scriptID;
        }

        /// <summary>
        /// The label uses roomObjectID, objectID and scriptID but not roomScriptID; empty values
        /// become placeholders, and null values are joined in as nothing.
        /// </summary>
        public string getID
        {
            get
            {
                string roomObjectString = roomObjectID;
                if (roomObjectString == String.Empty)
                    roomObjectString = "<room>";
                string objectString = objectID;
                if (objectString == String.Empty)
                    objectString = "<object/character>";
                string scriptString = scriptID;
                if (scriptString == String.Empty)
                    scriptString = "<script>";
                return "If used with " + roomObjectString + " " + objectString + " run script '" + scriptString + "'";
            }
        }

        public string getNodeTag(string roomID, string characterID)
        {
            // The tag includes roomObjectID and objectID but not roomScriptID.
            return "ONUSE:" + roomID + "~" + characterID + "~" + roomObjectID + "~" + objectID + "~" + scriptID;
        }
    }

    /// <summary>
    /// Holds a variable's type name and its name, both as plain strings.
    /// </summary>
    public class ScriptParamater
    {
        public string varType;
        public string varName;
    }
}
