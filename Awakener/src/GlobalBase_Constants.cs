/*
 * Adds a further set of script-facing aliases to the GlobalBase partial class. It covers
 * FALSE/TRUE, cursor modes, fonts, gestures, directions, locations, step sounds and the numbered
 * OPT_ game option ints. Unlike the const block in the other part, these are static readonly
 * fields, read at run time. SetFloor is the only method here and forwards through the same XE
 * engine that SetRefs sets.
 */
using System;
using System.Linq;
using ProtoBuf;
using Mivivex.XAGE.Global;

namespace Awakener
{
	public partial class GlobalBase
	{
		#region public static readonly

    //Copied from AGS
		public static readonly bool FALSE = false;
		/// <summary>
		/// Static readonly rather than const, so code that uses these reads the field at run time.
		/// </summary>
		public static readonly bool TRUE = true;

		public static readonly CursorMode eModeInteract = CursorMode.eModeInteract;
		public static readonly CursorMode eModeWait = CursorMode.eModeWait;
		public static readonly CursorMode eModeWalkto = CursorMode.eModeWalkto;
		public static readonly CursorMode eModeTalkto = CursorMode.eModeTalkto;
		public static readonly CursorMode eModeLookat = CursorMode.eModeLookat;
		public static readonly CursorMode eModeStandard = CursorMode.eModeStandard;
		public static readonly CursorMode eModeUseinv = CursorMode.eModeUseinv;
		public static readonly CursorMode eModeLanvodex = CursorMode.eModeLanvodex;

		public static readonly FontType eFontFont1 = FontType.eFontFont1;
		public static readonly FontType eFontFont2 = FontType.eFontFont2;
		public static readonly FontType eFontFont3 = FontType.eFontFont3;
		public static readonly FontType eFontFont4 = FontType.eFontFont4;
		public static readonly FontType eFontFont5 = FontType.eFontFont5;
		public static readonly FontType eFontFont6 = FontType.eFontFont6;

		public static readonly GestureType HandOffHipLeft = GestureType.HandOffHipLeft;
		public static readonly GestureType HandOnHipLeft = GestureType.HandOnHipLeft;
		public static readonly GestureType HandOffHipRight = GestureType.HandOffHipRight;
		public static readonly GestureType HandOnHipRight = GestureType.HandOnHipRight;
		public static readonly GestureType HandsCloseLeft = GestureType.HandsCloseLeft;
		public static readonly GestureType HandsCloseRight = GestureType.HandsCloseRight;
		public static readonly GestureType HandsOpenLeft = GestureType.HandsOpenLeft;
		public static readonly GestureType HandsOpenRight = GestureType.HandsOpenRight;
		public static readonly eDirections eUp = eDirections.eUp;
		public static readonly eDirections eDown = eDirections.eDown;
		public static readonly eDirections eLeft = eDirections.eLeft;
		public static readonly eDirections eRight = eDirections.eRight;
		public static readonly eLocations ePath = eLocations.ePath;
		public static readonly eLocations eLamp = eLocations.eLamp;
		public static readonly eLocations eTrash = eLocations.eTrash;
		public static readonly eLocations eBush = eLocations.eBush;
		public static readonly eLocations eNone = eLocations.eNone;
		public static readonly eLocations eExit = eLocations.eExit;
		public static readonly eStepSounds eSnow = eStepSounds.eSnow;
		public static readonly eStepSounds eGrass = eStepSounds.eGrass;
		public static readonly eStepSounds eStone = eStepSounds.eStone;
		public static readonly eStepSounds eLeaves = eStepSounds.eLeaves;
		public static readonly eStepSounds eWater = eStepSounds.eWater;

		/// <summary>
		/// These option numbers run 0 through 22 with no gaps and are meant for the int option
		/// parameter of SetGameOption and GetGameOption.
		/// </summary>
		public static readonly int OPT_WALKONLOOK = 0;
		public static readonly int OPT_DIALOGOPTIONSGUI = 1;
		public static readonly int OPT_DIALOGOPTIONSGAP = 2;
		public static readonly int OPT_WHENGUIDISABLED = 3;
		public static readonly int OPT_ALWAYSSPEECH = 4;
		public static readonly int OPT_PIXELPERFECT = 5;
		public static readonly int OPT_NOWALKMODE = 6;
		public static readonly int OPT_FIXEDINVCURSOR = 7;
		public static readonly int OPT_DONTLOSEINV = 8;
		public static readonly int OPT_TURNBEFOREWALK = 9;
		public static readonly int OPT_HANDLEINVCLICKS = 10;
		public static readonly int OPT_MOUSEWHEEL = 11;
		public static readonly int OPT_DIALOGNUMBERED = 12;
		public static readonly int OPT_DIALOGUPWARDS = 13;
		public static readonly int OPT_CROSSFADEMUSIC = 14;
		public static readonly int OPT_ANTIALIASFONTS = 15;
		public static readonly int OPT_THOUGHTGUI = 16;
		public static readonly int OPT_TURNWHENFACING = 17;
		public static readonly int OPT_LIPSYNCTEXT = 18;
		public static readonly int OPT_RIGHTTOLEFT = 19;
		public static readonly int OPT_MULTIPLEINV = 20;
		public static readonly int OPT_SAVEGAMESCREENSHOTS = 21;
		public static readonly int OPT_PORTRAITPOSITION = 22;

		#endregion

    /// <summary>
    /// Takes any enum and sends its underlying value as an int through Convert.ToInt32, so
    /// eStepSounds.eGrass arrives as that member's number. A null argument converts to 0. A long or
    /// ulong enum value outside int range throws OverflowException. XE must already be set by
    /// SetRefs.
    /// </summary>
    public void SetFloor(Enum floor)
    {
      XE.SetFloor(Convert.ToInt32(floor));
    }
	}
}
