using System.IO;
using System.Xml.Serialization;
using ProtoBuf;

namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// The numbers are part of the script contract; scripts may pass them as raw ints, so keep them
    /// unchanged.
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// Non-zero, non-sequential values, so a zero or default-valued Direction is not a valid
        /// member.
        /// </summary>
        eForwards = 1062,
        eBackwards = 1063
    }

    public enum RoundDirection
    {
        /// <summary>
        /// Used as the default for FloatToInt and DoubleToInt, so rounding down is the behaviour
        /// when none is given.
        /// </summary>
        eRoundDown = 0,
        eRoundNearest = 1,
        eRoundUp = 2
    }

    public enum Alignment
    {
        /// <summary>
        /// Starts at 1; a default (0) Alignment matches no member.
        /// </summary>
        eAlignLeft = 1,
        eAlignCentre = 2,
        eAlignRight = 3
    }

    public enum LocationType
    {
        /// <summary>
        /// Zero means no location was found at the queried point.
        /// </summary>
        eLocationNothing = 0,
        eLocationHotspot = 1,
        eLocationCharacter = 2,
        eLocationObject = 3
    }

    public enum TransitionStyle
    {
        eTransitionFade = 0,
        eTransitionInstant = 1,
        eTransitionDissolve = 2,
        eTransitionBoxout = 3,
        eTransitionCrossfade = 4
    }

    public enum CutsceneSkipType
    {
        /// <summary>
        /// Starts at 1, so a default (0) value matches no skip type.
        /// </summary>
        eSkipESCOnly = 1,
        eSkipAnyKey = 2,
        eSkipMouseClick = 3,
        eSkipAnyKeyOrMouseClick = 4,
        eSkipESCOrRightButton = 5
    }

    public enum TextAlignment
    {
        /// <summary>
        /// Row-major order: the value divided by 3 gives the row and the remainder the column, so 5
        /// is middle row, right column.
        /// </summary>
        TopLeft = 0,
        TopCentre = 1,
        TopRight = 2,
        MiddleLeft = 3,
        MiddleCentre = 4,
        MiddleRight = 5,
        BottomLeft = 6,
        BottomCentre = 7,
        BottomRight = 8
    }

    public enum MouseButton
    {
        eMouseLeft = 0,
        eMouseRight = 1,
        eMouseMiddle = 2,
        eMouseLeftInv = 3,
        eMouseRightInv = 4,
        eMouseWheelNorth = 5,
        eMouseWheelSouth = 6
    }

    public enum BlockingStyle
    {
        /// <summary>
        /// eBlock is 0 and therefore the default value of an uninitialised BlockingStyle.
        /// </summary>
        eBlock = 0,
        eNoBlock = 1
    }

    public enum RepeatStyle
    {
        // Once represents a call without repeating for a loop
        eOnce = 0,
        // Repeat represents a call with repeating for a loop
        eRepeat = 1
    }

    public enum VideoSkipStyle
    {
        eVideoSkipNotAllowed = 0,
        eVideoSkipEscKey = 1,
        eVideoSkipAnyKey = 2,
        eVideoSkipAnyKeyOrMouse = 3
    }

    public enum DisplayStyle
    {
        // Resized to native resolution to make graphics as crisp as possible.
        PixelPerfect = 0,
        // Resized to as large as possible while maintaining aspect ratio.
        MaintainAspectRatio = 1,
        // Resized to entire window/screen.
        StretchToFit = 2
    }

    public enum DialogOptionState
    {
        // The chosen dialog options, hidden after selection but is available after reseting.
        eOptionOff = 0,
        eOptionOn = 1,
        // Hide permanently after the selection, use this flag to readd in future.
        eOptionOffForever = 2
    }

    public enum DialogOptionSayStyle
    {
        eSayUseOptionSetting = 1,
        eSayAlways = 2,
        eSayNever = 3
    }

    public enum WalkWhere
    {
        /// <summary>
        /// Non-zero values; a default (0) WalkWhere matches neither member.
        /// </summary>
        eAnywhere = 304,
        eWalkableAreas = 305
    }

    // A palette colour entry.
    public struct ColorType
    {
        /// <summary>
        /// C# char is 16 bits, so each channel here is two bytes wide, not one.
        /// </summary>
        public char r;
        public char g;
        public char b;
        public char filler;
    }

    // The ways in which a file may be opened.
    public enum FileMode
    {
        /// <summary>
        /// Starts at 1, so a default (0) FileMode matches no member.
        /// </summary>
        eFileRead = 1,
        eFileWrite = 2,
        eFileAppend = 3
    }

    // The kind of input the user is currently using.
    public enum UserInputType
    {
        Mouse = 0,
        Touch = 1,
        Controller = 2
    }

    public enum eCDAudioFunction
    {
        eCDIsDriverPresent = 0,
        eCDGetPlayingStatus = 1,
        eCDPlayTrack = 2,
        eCDPausePlayback = 3,
        eCDResumePlayback = 4,
        eCDGetNumTracks = 5,
        eCDEject = 6,
        eCDCloseTray = 7,
        eCDGetCDDriveCount = 8,
        eCDSelectActiveCDDrive = 9
    }

	public enum eFlipDirection
    {
		/// <summary>
		/// eFlipBoth equals eFlipLeftToRight | eFlipUpsideDown, so the values can be combined as
		/// bits.
		/// </summary>
		eFlipLeftToRight = 1,
		eFlipUpsideDown = 2,
		eFlipBoth = 3
	}
}
