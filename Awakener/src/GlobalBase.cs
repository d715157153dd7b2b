/*
 * Gives game script code a single object through which it reaches the XAGE engine. Most methods
 * and properties forward unchanged to the IXAGEngine held in XE, and a long block of constants
 * re-exports engine enum members under bare names, so scripts can write eBlock rather than
 * BlockingStyle.eBlock. SetRefs has to run first: it stores the engine and the game content, then
 * calls SetupSingletons, which builds the Mouse, Game and System wrappers, shares the engine with
 * Overlay, InventoryItem and Object through their static fields, and creates the character
 * collection. Until then every forwarding member throws NullReferenceException on the null XE, and
 * the wrapper getters return null.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using ProtoBuf;
using Mivivex.XAGE.Global;

namespace Awakener
{
	[ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
	public partial class GlobalBase
	{
		#region public const
    // Copied from AGS system
    [XmlIgnore]
		public const RepeatStyle eOnce = RepeatStyle.eOnce;
		/// <summary>
		/// Each const is a compile-time alias whose value the compiler copies into the code that
		/// uses it, so script code can name the enum member bare. Because the class also carries
		/// ImplicitFields.AllFields, protobuf-net scans fields, but it skips const and static
		/// members, so none of these values ever becomes part of serialized state.
		/// </summary>
		public const RepeatStyle eRepeat = RepeatStyle.eRepeat;
		public const BlockingStyle eBlock = BlockingStyle.eBlock;
		public const BlockingStyle eNoBlock = BlockingStyle.eNoBlock;
		public const Direction eForwards = Direction.eForwards;
		public const Direction eBackwards = Direction.eBackwards;
		public const DialogOptionState eOptionOn = DialogOptionState.eOptionOn;
		public const DialogOptionState eOptionOff = DialogOptionState.eOptionOff;
		public const DialogOptionState eOptionOffForever = DialogOptionState.eOptionOffForever;
		public const WalkWhere eAnywhere = WalkWhere.eAnywhere;
		public const WalkWhere eWalkableAreas = WalkWhere.eWalkableAreas;
		public const TransitionStyle eTransitionFade = TransitionStyle.eTransitionFade;
		public const TransitionStyle eTransitionInstant = TransitionStyle.eTransitionInstant;
		public const TransitionStyle eTransitionDissolve = TransitionStyle.eTransitionDissolve;
		public const TransitionStyle eTransitionBoxout = TransitionStyle.eTransitionBoxout;
		public const TransitionStyle eTransitionCrossfade = TransitionStyle.eTransitionCrossfade;
		public const LocationType eLocationNothing = LocationType.eLocationNothing;
		public const LocationType eLocationHotspot = LocationType.eLocationHotspot;
		public const LocationType eLocationCharacter = LocationType.eLocationCharacter;
		public const LocationType eLocationObject = LocationType.eLocationObject;
		public const CutsceneSkipType eSkipESCOnly = CutsceneSkipType.eSkipESCOnly;
		public const CutsceneSkipType eSkipAnyKey = CutsceneSkipType.eSkipAnyKey;
		public const CutsceneSkipType eSkipMouseClick = CutsceneSkipType.eSkipMouseClick;
		public const CutsceneSkipType eSkipAnyKeyOrMouseClick = CutsceneSkipType.eSkipAnyKeyOrMouseClick;
		public const CutsceneSkipType eSkipESCOrRightButton = CutsceneSkipType.eSkipESCOrRightButton;
		public const MouseButton eMouseLeft = MouseButton.eMouseLeft;
		public const MouseButton eMouseRight = MouseButton.eMouseRight;
		public const MouseButton eMouseMiddle = MouseButton.eMouseMiddle;
		public const MouseButton eMouseLeftInv = MouseButton.eMouseLeftInv;
		public const MouseButton eMouseRightInv = MouseButton.eMouseRightInv;
		public const MouseButton eMouseWheelNorth = MouseButton.eMouseWheelNorth;
		public const MouseButton eMouseWheelSouth = MouseButton.eMouseWheelSouth;
		public const eKeyCode eKeyCtrlA = eKeyCode.eKeyCtrlA;
		public const eKeyCode eKeyCtrlB = eKeyCode.eKeyCtrlB;
		public const eKeyCode eKeyCtrlC = eKeyCode.eKeyCtrlC;
		public const eKeyCode eKeyCtrlD = eKeyCode.eKeyCtrlD;
		public const eKeyCode eKeyCtrlE = eKeyCode.eKeyCtrlE;
		public const eKeyCode eKeyCtrlF = eKeyCode.eKeyCtrlF;
		public const eKeyCode eKeyCtrlG = eKeyCode.eKeyCtrlG;
		public const eKeyCode eKeyCtrlH = eKeyCode.eKeyCtrlH;
		public const eKeyCode eKeyCtrlI = eKeyCode.eKeyCtrlI;
		public const eKeyCode eKeyCtrlJ = eKeyCode.eKeyCtrlJ;
		public const eKeyCode eKeyCtrlK = eKeyCode.eKeyCtrlK;
		public const eKeyCode eKeyCtrlL = eKeyCode.eKeyCtrlL;
		public const eKeyCode eKeyCtrlM = eKeyCode.eKeyCtrlM;
		public const eKeyCode eKeyCtrlN = eKeyCode.eKeyCtrlN;
		public const eKeyCode eKeyCtrlO = eKeyCode.eKeyCtrlO;
		public const eKeyCode eKeyCtrlP = eKeyCode.eKeyCtrlP;
		public const eKeyCode eKeyCtrlQ = eKeyCode.eKeyCtrlQ;
		public const eKeyCode eKeyCtrlR = eKeyCode.eKeyCtrlR;
		public const eKeyCode eKeyCtrlS = eKeyCode.eKeyCtrlS;
		public const eKeyCode eKeyCtrlT = eKeyCode.eKeyCtrlT;
		public const eKeyCode eKeyCtrlU = eKeyCode.eKeyCtrlU;
		public const eKeyCode eKeyCtrlV = eKeyCode.eKeyCtrlV;
		public const eKeyCode eKeyCtrlW = eKeyCode.eKeyCtrlW;
		public const eKeyCode eKeyCtrlX = eKeyCode.eKeyCtrlX;
		public const eKeyCode eKeyCtrlY = eKeyCode.eKeyCtrlY;
		public const eKeyCode eKeyCtrlZ = eKeyCode.eKeyCtrlZ;
		public const eKeyCode eKeyEscape = eKeyCode.eKeyEscape;
		public const eKeyCode eKeySpace = eKeyCode.eKeySpace;
		public const eKeyCode eKeyTab = eKeyCode.eKeyTab;
		public const eKeyCode eKeyUnderscore = eKeyCode.eKeyUnderscore;
		public const eKeyCode eKeyF1 = eKeyCode.eKeyF1;
		public const eKeyCode eKeyF2 = eKeyCode.eKeyF2;
		public const eKeyCode eKeyF3 = eKeyCode.eKeyF3;
		public const eKeyCode eKeyF4 = eKeyCode.eKeyF4;
		public const eKeyCode eKeyF5 = eKeyCode.eKeyF5;
		public const eKeyCode eKeyF6 = eKeyCode.eKeyF6;
		public const eKeyCode eKeyF7 = eKeyCode.eKeyF7;
		public const eKeyCode eKeyF8 = eKeyCode.eKeyF8;
		public const eKeyCode eKeyF9 = eKeyCode.eKeyF9;
		public const eKeyCode eKeyF10 = eKeyCode.eKeyF10;
		public const eKeyCode eKeyF11 = eKeyCode.eKeyF11;
		public const eKeyCode eKeyF12 = eKeyCode.eKeyF12;
		public const eKeyCode eKeyHome = eKeyCode.eKeyHome;
		public const eKeyCode eKeyUpArrow = eKeyCode.eKeyUpArrow;
		public const eKeyCode eKeyPageUp = eKeyCode.eKeyPageUp;
		public const eKeyCode eKeyLeftArrow = eKeyCode.eKeyLeftArrow;
		public const eKeyCode eKeyNumPad5 = eKeyCode.eKeyNumPad5;
		public const eKeyCode eKeyRightArrow = eKeyCode.eKeyRightArrow;
		public const eKeyCode eKeyEnd = eKeyCode.eKeyEnd;
		public const eKeyCode eKeyDownArrow = eKeyCode.eKeyDownArrow;
		public const eKeyCode eKeyPageDown = eKeyCode.eKeyPageDown;
		public const eKeyboardMovement eKeyboardMovement_None = eKeyboardMovement.eKeyboardMovement_None;
		public const eKeyboardMovement eKeyboardMovement_Pressing = eKeyboardMovement.eKeyboardMovement_Pressing;
		public const eKeyboardMovement eKeyboardMovement_Tapping = eKeyboardMovement.eKeyboardMovement_Tapping;
		public const EventType eEventLeaveRoom = EventType.eEventLeaveRoom;
		public const EventType eEventEnterRoomBeforeFadein = EventType.eEventEnterRoomBeforeFadein;
		public const EventType eEventGotScore = EventType.eEventGotScore;
		public const EventType eEventGUIMouseDown = EventType.eEventGUIMouseDown;
		public const EventType eEventGUIMouseUp = EventType.eEventGUIMouseUp;
		public const EventType eEventAddInventory = EventType.eEventAddInventory;
		public const EventType eEventLoseInventory = EventType.eEventLoseInventory;
		public const EventType eEventRestoreGame = EventType.eEventRestoreGame;
		public const RoundDirection eRoundDown = RoundDirection.eRoundDown;
		public const RoundDirection eRoundNearest = RoundDirection.eRoundNearest;
		public const RoundDirection eRoundUp = RoundDirection.eRoundUp;
		public const LanvodexEnum eLanvodexOne = LanvodexEnum.eLanvodexOne;
		public const LanvodexEnum eLanvodexTwo = LanvodexEnum.eLanvodexTwo;
		public const LanvodexEnum eLanvodexThree = LanvodexEnum.eLanvodexThree;

		#endregion // public const

    /// <summary>
    /// Engine handle behind almost every member below, set only by SetRefs. It stays null until
    /// SetRefs runs, and any forwarding call made before then fails with NullReferenceException.
    /// </summary>
    [XmlIgnore]
    IXAGEngine XE;
    /// <summary>
    /// Game content passed to SetRefs, read only when SetupSingletons builds the character
    /// collection.
    /// </summary>
    [XmlIgnore]
    IGameContent GC;
		/// <summary>
		/// Shared backing field for the Mouse, mouse and AGSMouse getters, so all three always
		/// return the same instance. It is reassigned with a new wrapper each time SetupSingletons
		/// runs.
		/// </summary>
		[XmlIgnore]
		public Mouse _mouse;
		[XmlIgnore]
		public Game _game;
		[XmlIgnore]
		private System _system;

		/// <summary>
		/// Built from GC in SetupSingletons and null before that call, so indexing it earlier
		/// throws.
		/// </summary>
		[XmlIgnore]
		public CharacterCollection character;

    /// <summary>
    /// Required entry point that wires the object to an engine. Both references are stored before
    /// SetupSingletons is called because that method reads XE and GC. Calling SetRefs again swaps
    /// in the new engine and rebuilds every wrapper and the character collection from it.
    /// </summary>
    public void SetRefs(IXAGEngine XageEngine, IGameContent GameContent)
    {
      XE = XageEngine;
      GC = GameContent;
      SetupSingletons();
    }

    /// <summary>
    /// Not cached: each read asks the engine for its current player, so the result follows any
    /// change of player character made in the engine.
    /// </summary>
    [XmlIgnore]
    public ICharacter player
    {
      get
      {
        return XE.player;
      }
    }

    /// <summary>
    /// Read from the engine on every access, so the array reflects whichever room is current at
    /// that moment rather than the room that was loaded when SetRefs ran.
    /// </summary>
    [XmlIgnore]
    public IObject[] ObjectsInRoom
    {
      get
      {
        return XE.ObjectsInRoom;
      }
    }

    /// <summary>
    /// Lower-case name for the engine's RegionsInRoom, fetched anew on each read in the same way as
    /// ObjectsInRoom.
    /// </summary>
    [XmlIgnore]
    public IRegion[] region
    {
      get
      {
        return XE.RegionsInRoom;
      }
    }

		/// <summary>
		/// Mouse and mouse are two names for the same field, so script code can use either spelling
		/// and get the same wrapper.
		/// </summary>
		[XmlIgnore]
		public Mouse Mouse
		{
			get
			{
				return _mouse;
			}
		}

		[XmlIgnore]
		public Mouse mouse
		{
			get
			{
				return _mouse;
			}
		}

		/// <summary>
		/// The same instance as Mouse and mouse, handed out as the IMouse that Mouse implements.
		/// </summary>
		[XmlIgnore]
		public IMouse AGSMouse
		{
			get
			{
				return _mouse;
			}
		}

		[XmlIgnore]
		public Game Game
		{
			get
			{
				return _game;
			}
		}

		[XmlIgnore]
		public Game game
		{
			get
			{
				return _game;
			}
		}

		/// <summary>
		/// System and system both return _system, the wrapper SetupSingletons builds around the
		/// engine's AGSSystem.
		/// </summary>
		[XmlIgnore]
		public System System
		{
			get
			{
				return _system;
			}
		}

		[XmlIgnore]
		public System system
		{
			get
			{
				return _system;
			}
		}

    /// <summary>
    /// Current room as the engine reports it at the time of the read, so it is not fixed when
    /// SetRefs runs.
    /// </summary>
    [XmlIgnore]
    public IRoom Room
    {
      get
      {
        return XE.CurrentRoom;
      }
    }

    /// <summary>
    /// Reads XE and GC, so a direct call before SetRefs throws on the null engine. Each call makes
    /// new Mouse, Game and System wrappers and a new CharacterCollection, and references taken from
    /// the old ones are not updated.
    /// </summary>
    public void SetupSingletons()
    {
      _mouse = new Mouse(XE.AGSMouse);
      _game = new Game(XE.AGSGame);
      _system = new System(XE.AGSSystem);
      // These three static fields are shared by every instance of those types and by every
      // GlobalBase. The last SetupSingletons call decides which engine all Overlay, InventoryItem
      // and Object code talks to.
      Overlay.engine = XE;
      InventoryItem.engine = XE;
      Object.engine = XE;
      // Created last. Only GC is needed for this step, so its position after the static engine
      // assignments is not required by anything visible here.
      character = new CharacterCollection(GC);
    }

    public void FadeOut(int speed)
    {
      XE.FadeOut(speed);
    }

    public void FadeIn(int speed)
    {
      XE.FadeIn(speed);
    }

    /// <summary>
    /// Optional arguments default to null, so a call with two arguments passes arg1 and leaves arg2
    /// through arg5 as null. The engine method is named FormatStringAGS even though this wrapper is
    /// named StringFormatAGS.
    /// </summary>
    public string StringFormatAGS(string str, object arg1 = null, object arg2 = null, object arg3 = null, object arg4 = null, object arg5 = null)
    {
      return XE.FormatStringAGS(str, arg1, arg2, arg3, arg4, arg5);
    }

    public void Display(string message)
    {
      XE.Display(message);
    }

    public void DisplayAt(int x, int y, int width, string message)
    {
      XE.DisplayAt(x, y, width, message);
    }

    public void DisplayAtY(int y, string message)
    {
      XE.DisplayAtY(y, message);
    }

    public void DisplayMessage(int messageNumber)
    {
      XE.DisplayMessage(messageNumber);
    }

    public void DisplayMessageAtY(int messageNumber, int y)
    {
      XE.DisplayMessageAtY(messageNumber, y);
    }

    public void DisplayTopBar(int y, int textColor, int backColor, string title, string text)
    {
      XE.DisplayTopBar(y, textColor, backColor, title, text);
    }

    public void DisplayMessageBar(int y, int textColor, int backColor, string title, int message)
    {
      XE.DisplayMessageBar(y, textColor, backColor, title, message);
    }

    public void ResetRoom(int roomNumber)
    {
      XE.ResetRoom(roomNumber);
    }

    public int HasPlayerBeenInRoom(int roomNumber)
    {
      return XE.HasPlayerBeenInRoom(roomNumber);
    }

    /// <summary>
    /// The CursorMode value is cast to its underlying int, so this overload and the int overload
    /// below send the same call to the engine. Both always pass true as the fourth argument.
    /// </summary>
    public void ProcessClick(int x, int y, CursorMode cursorMode)
    {
      XE.ProcessClick(x, y, (int)cursorMode, true);
    }

    /// <summary>
    /// Same engine call as the CursorMode overload. It takes a raw int so that cursor modes missing
    /// from the CursorMode enum can still be passed, and it also passes true as the fourth
    /// argument.
    /// </summary>
    public void ProcessClick(int x, int y, int cursorModeInt)
    {
      XE.ProcessClick(x, y, cursorModeInt, true);
    }

    public void AbortGame(string message)
    {
      XE.AbortGame(message);
    }

    public void QuitGame(int promptUser)
    {
      XE.QuitGame(promptUser);
    }

    public void SetGameSpeed(int framesPerSecond)
    {
      XE.SetGameSpeed(framesPerSecond);
    }

    public int GetGameSpeed()
    {
      return XE.GetGameSpeed();
    }

    /// <summary>
    /// option is a plain int. The OPT_ constants in the other part of this class are numbered 0
    /// through 22 and fit this parameter and GetGameOption's. The int result comes straight from
    /// the engine.
    /// </summary>
    public int SetGameOption(int option, int value)
    {
      return XE.SetGameOption(option, value);
    }

    public int GetGameOption(int option)
    {
      return XE.GetGameOption(option);
    }

    public void Debug(int command, int data)
    {
      XE.Debug(command, data);
    }

    public void CallRoomScript(int value)
    {
      XE.CallRoomScript(value);
    }

    public string GetTranslation(string originalText)
    {
      return XE.GetTranslation(originalText);
    }

    public int IsTranslationAvailable()
    {
      return XE.IsTranslationAvailable();
    }

    public void RestoreGameDialog()
    {
      XE.RestoreGameDialog();
    }

    public void SaveGameDialog()
    {
      XE.SaveGameDialog();
    }

    public void RestartGame()
    {
      XE.RestartGame();
    }

    public void SaveGameSlot(int slot, string description)
    {
      XE.SaveGameSlot(slot, description);
    }

    public void RestoreGameSlot(int slot)
    {
      XE.RestoreGameSlot(slot);
    }

    public void DeleteSaveSlot(int slot)
    {
      XE.DeleteSaveSlot(slot);
    }

    public void SetRestartPoint()
    {
      XE.SetRestartPoint();
    }

    public LocationType GetLocationType(int x, int y)
    {
      return XE.GetLocationType(x, y);
    }

    public int GetWalkableAreaAt(int screenX, int screenY)
    {
      return XE.GetWalkableAreaAt(screenX, screenY);
    }

    public int GetScalingAt(int x, int y)
    {
      return XE.GetScalingAt(x, y);
    }

    public int GetRoomProperty(string property)
    {
      return XE.GetRoomProperty(property);
    }

    public void SetViewport(int x, int y)
    {
      XE.SetViewport(x, y);
    }

    public void ReleaseViewport()
    {
      XE.ReleaseViewport();
    }

    public int GetViewportX()
    {
      return XE.GetViewportX();
    }

    public int GetViewportY()
    {
      return XE.GetViewportY();
    }

    public int IsGamePaused()
    {
      return XE.IsGamePaused();
    }

    public int GetGraphicalVariable(string variableName)
    {
      return XE.GetGraphicalVariable(variableName);
    }

    public void SetGraphicalVariable(string variableName, int value)
    {
      XE.SetGraphicalVariable(variableName, value);
    }

    public void DisableInterface()
    {
      XE.DisableInterface();
    }

    public void EnableInterface()
    {
      XE.EnableInterface();
    }

    public int IsInterfaceEnabled()
    {
      return XE.IsInterfaceEnabled();
    }

    public void CyclePalette(int start, int end)
    {
      XE.CyclePalette(start, end);
    }

    public void SetPalRGB(int slot, int r, int g, int b)
    {
      XE.SetPalRGB(slot, r, g, b);
    }

    public void UpdatePalette()
    {
      XE.UpdatePalette();
    }

    public void TintScreen(int red, int green, int blue)
    {
      XE.TintScreen(red, green, blue);
    }

    public void SetAmbientTint(int red, int green, int blue, int saturation, int luminance)
    {
      XE.SetAmbientTint(red, green, blue, saturation, luminance);
    }

    /// <summary>
    /// Range and distribution are whatever XE.Random implements, because nothing here clamps or
    /// checks max.
    /// </summary>
    public int Random(int max)
    {
      return XE.Random(max);
    }

    public void SetBackgroundFrame(int frame)
    {
      XE.SetBackgroundFrame(frame);
    }

    public int GetBackgroundFrame()
    {
      return XE.GetBackgroundFrame();
    }

    public void ShakeScreen(int amount)
    {
      XE.ShakeScreen(amount);
    }

    public void ShakeScreenBackground(int delay, int amount, int length)
    {
      XE.ShakeScreenBackground(delay, amount, length);
    }

    public void SetScreenTransition(TransitionStyle transitionStyle)
    {
      XE.SetScreenTransition(transitionStyle);
    }

    public void SetNextScreenTransition(TransitionStyle transitionStyle)
    {
      XE.SetNextScreenTransition(transitionStyle);
    }

    public void SetFadeColor(int red, int green, int blue)
    {
      XE.SetFadeColor(red, green, blue);
    }

    public int IsInteractionAvailable(int x, int y, string cursorMode)
    {
      return XE.IsInteractionAvailable(x, y, cursorMode);
    }

    public void RemoveWalkableArea(int area)
    {
      XE.RemoveWalkableArea(area);
    }

    public void RestoreWalkableArea(int area)
    {
      XE.RestoreWalkableArea(area);
    }

    public void SetAreaScaling(int area, int min, int max)
    {
      XE.SetAreaScaling(area, min, max);
    }

    public void DisableGroundLevelAreas(int disableTints)
    {
      XE.DisableGroundLevelAreas(disableTints);
    }

    public void EnableGroundLevelAreas()
    {
      XE.EnableGroundLevelAreas();
    }

    public void SetWalkBehindBase(int area, int baseline)
    {
      XE.SetWalkBehindBase(area, baseline);
    }

    public void PlayFlic(int flcNumber, int options)
    {
      XE.PlayFlic(flcNumber, options);
    }

    public void PlayVideo(string filename, VideoSkipStyle videoSkipStyle, int flags)
    {
      XE.PlayVideo(filename, videoSkipStyle, flags);
    }

    public int IsVoxAvailable()
    {
      return XE.IsVoxAvailable();
    }

    public void SetSpeechVolume(int volume)
    {
      XE.SetSpeechVolume(volume);
    }

    public int IsMusicVoxAvailable()
    {
      return XE.IsMusicVoxAvailable();
    }

    public int SaveScreenShot(string filename)
    {
      return XE.SaveScreenShot(filename);
    }

    public void PauseGame()
    {
      XE.PauseGame();
    }

    public void UnPauseGame()
    {
      XE.UnPauseGame();
    }

    public void Wait(int length)
    {
      XE.Wait(length);
    }

    public int WaitKey(int waitLoops)
    {
      return XE.WaitKey(waitLoops);
    }

    /// <summary>
    /// The parameter type is written with its full namespace because the parameter itself is named
    /// eKeyCode.
    /// </summary>
    public bool IsKeyPressed(Mivivex.XAGE.Global.eKeyCode eKeyCode)
    {
      return XE.IsKeyPressed(eKeyCode);
    }

    public void SetGlobalInt(int globalInt, int value)
    {
      XE.SetGlobalInt(globalInt, value);
    }

    public int GetGlobalInt(int globalInt)
    {
      return XE.GetGlobalInt(globalInt);
    }

    public void FlipScreen(int way)
    {
      XE.FlipScreen(way);
    }

    public void SkipUntilCharacterStops(int CHARID)
    {
      XE.SkipUntilCharacterStops(CHARID);
    }

    public void StartCutscene(CutsceneSkipType cutSceneSkipType)
    {
      XE.StartCutscene(cutSceneSkipType);
    }

    public int EndCutscene()
    {
      return XE.EndCutscene();
    }

    public void ClaimEvent()
    {
      XE.ClaimEvent();
    }

    public void SetTextWindowGUI(int gui)
    {
      XE.SetTextWindowGUI(gui);
    }

    public void PlayAmbientSound(int channel, int sound, int volume, int x, int y)
    {
      XE.PlayAmbientSound(channel, sound, volume, x, y);
    }

    public void PlaySound(int soundNo)
    {
      XE.PlaySound(soundNo);
    }

    public int WaitMouseKey(int waitLoops)
    {
      return XE.WaitMouseKey(waitLoops);
    }

    /// <summary>
    /// The font is passed to the engine as fontType.ToString(), which is the enum member's name,
    /// for example "eFontFont1", and not its number. An undefined FontType value would become its
    /// digits instead.
    /// </summary>
    public int GetTextWidth(string text, FontType fontType)
    {
      return XE.GetTextWidth(text, fontType.ToString());
    }

    /// <summary>
    /// Converts the font the same way as GetTextWidth, sending its name as text, and passes width
    /// through unchanged.
    /// </summary>
    public int GetTextHeight(string text, FontType fontType, int width)
    {
      return XE.GetTextHeight(text, fontType.ToString(), width);
    }

    public void GiveScore(int points)
    {
      XE.GiveScore(points);
    }

    public void UpdateInventory()
    {
      XE.UpdateInventory();
    }

    public void StopDialog()
    {
      XE.StopDialog();
    }

    public void GotoPreviousDialog()
    {
      XE.GotoPreviousDialog();
    }

    public int AreThingsOverlapping(int thing1, int thing2)
    {
      return XE.AreThingsOverlapping(thing1, thing2);
    }

    public void SetVoiceMode(eVoiceMode eVoiceMode)
    {
      XE.SetVoiceMode(eVoiceMode);
    }

    public void SetSkipSpeech(int skipFlag)
    {
      XE.SetSkipSpeech(skipFlag);
    }

    public void SetSpeechStyle(eSpeechStyle eSpeechStyle)
    {
      XE.SetSpeechStyle(eSpeechStyle);
    }

    public void SetTimer(int timerID, int timeout)
    {
      XE.SetTimer(timerID, timeout);
    }

    public bool IsTimerExpired(int timerID)
    {
      return XE.IsTimerExpired(timerID);
    }

    public void SetMultitaskingMode(int mode)
    {
      XE.SetMultitaskingMode(mode);
    }

    /// <summary>
    /// Overload for float arguments, which the engine handles with FloatToInt. If no direction is
    /// given, eRoundDown is passed.
    /// </summary>
    public int FloatToInt(float value, RoundDirection roundDirection = RoundDirection.eRoundDown)
    {
      return XE.FloatToInt(value, roundDirection);
    }

    /// <summary>
    /// The double overload calls DoubleToInt. A bare literal such as FloatToInt(2.7) is a double in
    /// C#, so it lands here, and 2.7f would go to the float overload. eRoundDown is again the
    /// default.
    /// </summary>
    public int FloatToInt(double value, RoundDirection roundDirection = RoundDirection.eRoundDown)
    {
      return XE.DoubleToInt(value, roundDirection);
    }

    public float IntToFloat(int value)
    {
      return XE.IntToFloat(value);
    }

    public void PlayMusic(int musicNumber)
    {
      XE.PlayMusic(musicNumber);
    }

    public void StopMusic()
    {
      XE.StopMusic();
    }

    public void SetMusicRepeat(int repeat)
    {
      XE.SetMusicRepeat(repeat);
    }

    public void SetMusicMasterVolume(int volume)
    {
      XE.SetMusicMasterVolume(volume);
    }

    public void SetMusicVolume(int volume)
    {
      XE.SetMusicVolume(volume);
    }

    public void SetSoundVolume(int volume)
    {
      XE.SetSoundVolume(volume);
    }

    public DisplayStyle GetDisplayStyle()
    {
      return XE.GetDisplayStyle();
    }

    public void SetDisplayStyle(DisplayStyle displayStyle)
    {
      XE.SetDisplayStyle(displayStyle);
    }

    public void SetFullScreen(bool fullScreen)
    {
      XE.SetFullScreen(fullScreen);
    }

    public bool GetFullScreen()
    {
      return XE.GetFullScreen();
    }

    public void ApplyGraphicalChanges()
    {
      XE.ApplyGraphicalChanges();
    }

    /// <summary>
    /// Unlike the other engine-backed properties, this one has no XmlIgnore attribute, yet it is
    /// read anew from the engine on each access.
    /// </summary>
    public UserInputType CurrentInputType
    {
      get
      {
        return XE.CurrentInputType;
      }
    }
	}
}
