/*
 * Mouse cursor as a GUI whose controls are GUIControlCursor entries, one per mode, with cursorMode
 * holding the current control's intID. Mode names are resolved to intIDs by case-insensitive id
 * match. SetCursorMode then fetches the control through GameContent's "CURSOR" lookup and sets
 * currentFrame from its normal frame. Wait mode saves the previous mode in PreWaitCursorMode for
 * RestoreFromWaitMode. Cycling skips disabled and non-standard modes and wraps around.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ProtoBuf;
using Mivivex.XAGE.dll;

namespace Mivivex.XAGE.Global {
    // A GUI with Controls of class GUIControlCursor, which correspond to different cursor modes

    [ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllPublic)]
    public class GUICursor : GUI, IMouse {

        #region Class Constants

        /// <summary>
        /// Values differ in letter case from the names, which GetControlIntIdFromStringId tolerates
        /// because it compares ignoring case.
        /// </summary>
        public const string eModeWalkTo = "eModeWalkto";
        public const string eModeInteract = "eModeInteract";
        public const string eModeTalkTo = "eModeTalkto";
        public const string eModeLookAt = "eModeLookat";
        public const string eModeUseInv = "eModeUseinv";

        #endregion


        #region Properties

        /// <summary>
        /// Written back to xyPos when SetCursorMode leaves the "eModeWait" cursor.
        /// </summary>
        [ProtoMember(5000)]
        public Vector2 DrawPosition;
        /// <summary>
        /// RestoreFromWaitMode acts only when this is zero or more.
        /// </summary>
        [ProtoMember(5001)]
        public int PreWaitCursorMode;

        [ContentSerializer(Optional = true)]
        public int cursorMode;
        public int roomX; public int roomY;
        private Vector2 _roomXY;

        #endregion

		/// <summary>
		/// Calling this twice in a row saves the wait mode itself, so a later restore stays in
		/// wait.
		/// </summary>
		public void SetToWaitMode (GameContent GC)
		{
			PreWaitCursorMode = cursorMode;
			SetCursorMode (GC, "eModeWait");
		}

		
		public void RestoreFromWaitMode (GameContent GC)
		{
			if (PreWaitCursorMode >= 0) {
				this.SetCursorMode (GC, PreWaitCursorMode);
			}
	
		}

		/// <summary>
		/// Returns -1 when no control id matches.
		/// </summary>
		public int GetControlIntIdFromStringId (GameContent GC, string id)
		{

			foreach (GUIControl control in this.controls) {
				if (string.Compare(control.id, id, StringComparison.OrdinalIgnoreCase) == 0) {
					return control.intID;
				}
			}

			return -1;
		}

        /// <summary>
        /// A negative mode is treated as 0. The lookup goes through Game1.GC rather than this GUI's
        /// own controls list.
        /// </summary>
        public GUIControlCursor CurrentControl {
            get {
                if (controls.Count == 0) return null;
				int index = (cursorMode < 0) ? 0 : cursorMode;
				return Game1.GC.GETGUIControlByIntID("CURSOR", index) as GUIControlCursor;
			}
        }

        /// <summary>
        /// A control with the right intID that is not a GUIControlCursor is skipped, and the search
        /// continues.
        /// </summary>
        public GUIControlCursor GetControlByIntID (int intId)
		{
			foreach (GUIControl control in this.controls) {
				if (control.intID == intId) {
					GUIControlCursor cursorControl = control as GUIControlCursor;
					if (cursorControl != null) {
						return cursorControl;
					}
				}
			}

			return null;
		}



		/// <summary>
		/// An unknown name becomes -1, which SetCursorMode stores as the mode.
		/// </summary>
		public void SetCursorMode(GameContent GC, string cursorMode)
		{
			this.SetCursorMode(GC, this.GetControlIntIdFromStringId(GC, cursorMode));
		}

		/// <summary>
		/// The old mode is inspected first so that leaving the wait cursor restores xyPos. The new
		/// mode is stored even when no control exists for it, but currentFrame changes only when
		/// one does.
		/// </summary>
		public void SetCursorMode(GameContent GC, int cursorMode)
		{
			GUIControl control = GC.GETGUIControlByIntID("CURSOR", this.cursorMode);
			GUIControlCursor cursor = control as GUIControlCursor;
			if (cursor != null && cursor.id == "eModeWait")
			{
				this.xyPos = DrawPosition;
			}

			control = GC.GETGUIControlByIntID("CURSOR", cursorMode);
			cursor = control as GUIControlCursor;
			this.cursorMode = cursorMode;

			if (cursor != null)
			{
				cursor.id.StrEquals(GUICursor.eModeUseInv);
				currentFrame = cursor.GetAnimIndex(cursor.normalFrame);
			}
		}

		/// <summary>
		/// Every entry in controls must be a GUIControlCursor, since foreach casts each one. With
		/// intIDs [0,1,2,3] and mode 3, the position becomes 4, wraps to 0, and the search starts
		/// there. An unmatched mode also starts at 0.
		/// </summary>
		public void SetToNextCursorMode(GameContent gc)
		{
			if (this.Anims.Count == 0) return;

			int currentControl = 0;
			int currentControlPosition = -1;
			foreach (GUIControlCursor cursor in this.controls)
			{   
				if (this.cursorMode == cursor.intID)
				{
					currentControlPosition = currentControl + 1;
					break;
				}
				currentControl ++;
			}

			if (currentControlPosition == -1)
			{
				currentControlPosition = 0;
			}

			if (currentControlPosition >= this.controls.Count)
			{
				currentControlPosition = 0;
			}

			GUIControlCursor nextCursorControl = this.GetNextEnabledCursor(currentControlPosition);
			if (nextCursorControl != null){
                int cursorMode = nextCursorControl.intID;
				this.SetCursorMode(gc, cursorMode);
			}
		}

		/// <summary>
		/// Scans from pos, wrapping past the end, for the first control that is enabled and
		/// StandardMode. Starting at 2 of 4, it checks 2, 3, 0 and 1, then gives null.
		/// </summary>
		private GUIControlCursor GetNextEnabledCursor(int pos)
		{
			int startPos = pos;
			GUIControlCursor cursorControl = null;
			for (;cursorControl == null; cursorControl = null)
			{   
				cursorControl = this.controls[pos] as GUIControlCursor;
				if (cursorControl != null && cursorControl.Enabled == true && cursorControl.StandardMode == true)
				{
					return cursorControl;
				}
				pos ++;
				if (pos >= this.controls.Count)
				{
					pos = 0;
				}
				if (pos == startPos) // looped right round - all disabled
				{
					break;
				}
			}

			return null;
		}

		#region IMouse Members

		[XmlIgnore]
		public int Mode {
			get { return this.cursorMode; }
			set { SetCursorMode(Game1.GC, value); }
		}

		/// <summary>
		/// Hiding the cursor also sets cutSceneStatus to "CUTSCENESTART", and showing it clears the
		/// status to "".
		/// </summary>
		[XmlIgnore]
		public bool Visible {
			get { return visible; }
			set {
				visible = value;
				Game1.GC.cutSceneStatus = (value == true) ? "" : "CUTSCENESTART";
			}
		}
		
		[XmlIgnore]
		public int xProp	{
			get { return Game1.AdjustCoordinateDown(x); }
	
		}
		[XmlIgnore]
		public int yProp		{
			get { return Game1.AdjustCoordinateDown(y); }
		}
			
			public void SelectNextMode()
		{
			this.SetToNextCursorMode(Game1.GC);
		}

		/// <summary>
		/// Stores raw coordinates, unlike xProp and yProp, which pass through
		/// Game1.AdjustCoordinateDown.
		/// </summary>
		public void SetPosition(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		public void Update()
		{

		}
      
        /// <summary>
        /// The last frame whose intID equals slot supplies the new normalFrame tag. If the changed
        /// mode is current, it is reapplied so currentFrame picks up the new frame.
        /// </summary>
        public void ChangeModeGraphic(int cursorMode, int slot) {

			GUIControl controlToModify = Game1.GC.GETGUIControlByIntID("CURSOR", cursorMode);
			GUIControlCursor cursorControl = controlToModify as GUIControlCursor;
			if (cursorControl != null){
				AnimFrame matchingFrame = null;
            foreach (AnimFrame af in controlToModify.Anims) {
					if (af.intID == slot) matchingFrame = af;
				}

				if (matchingFrame != null) {
					cursorControl.normalFrame = matchingFrame.tag;			    
				}

				if (this.cursorMode == cursorMode)
				{
                    SetCursorMode(Game1.GC, cursorMode);
				}
			}

			NotImplemented.ReturnVoid("ChangeModeGraphic(tes)");
		}


		public void ChangeModeHotspot(int cursorMode, int x, int y)
		{
			NotImplemented.ReturnVoid("ChangeModeHotspot");
		}

		public void ChangeModeView(int cursorMode, int view)
		{
			NotImplemented.ReturnVoid("ChangeModeView");
		}

		/// <summary>
		/// Disabled modes are skipped only by SelectNextMode. Setting Mode or calling SetCursorMode
		/// still selects them.
		/// </summary>
		public void DisableMode(int cursorMode)
		{
			GUIControlCursor cursorControl = this.GetControl(cursorMode) as GUIControlCursor;
			if (cursorControl != null) {
				cursorControl.Enabled = false;
			}
		}

		public void EnableMode(int cursorMode)
		{
			GUIControlCursor cursorControl = this.GetControl(cursorMode) as GUIControlCursor;
			if (cursorControl != null) {
				cursorControl.Enabled = true;
			}
		}

		public int GetModeGraphic(int cursorMode)
		{
			return NotImplemented.ReturnInt("GetModeGraphic");
		}

		/// <summary>
		/// Returns Game1.INPUT_clickHold whichever button is asked for.
		/// </summary>
		public bool IsButtonDown(MouseButton mouseButton)
		{
			NotImplemented.ReturnVoid("IsButtonDown(Touch,GamePad?)");
			return Game1.INPUT_clickHold;
		}

		public void SaveCursorUntilItLeaves()
		{
			NotImplemented.ReturnVoid("SaveCursorUntilItLeaves");
		}

		public void SetBounds(int left, int top, int right, int bottom) {
			Rectangle r = new Rectangle(left, top, right - left, bottom - top);
			NotImplemented.ReturnVoid("SetBounds");
		}

		public void UseDefaultGraphic()
		{
			NotImplemented.ReturnVoid("UseDefaultGraphic");
		}

		public void UseModeGraphic(int cursorMode)
		{
			NotImplemented.ReturnVoid("UseModeGraphic");
		}

		#endregion

        #region XML intermediate classes

        /// <summary>
        /// The setter truncates toward zero, so (12.7, -3.2) stores 12 and -3, and the getter then
        /// returns (12, -3).
        /// </summary>
        [XmlIgnore]
        public Vector2 roomXY {
            get {
                _roomXY.X = roomX;
                _roomXY.Y = roomY;
                return _roomXY;
            }
            set {
                roomX = (int)value.X;
                roomY = (int)value.Y;
                _roomXY = value;
            }
        }

        #endregion


    } //==============================================
}
