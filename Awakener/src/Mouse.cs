/*
 * Thin pass-through over the engine's mouse: it keeps no state but the wrapped IMouse, so reads
 * and writes through it and through the engine's mouse see the same values.
 */
namespace Awakener
{
    using Mivivex.XAGE.Global;

    /// <summary>
    /// The scripts' mouse: forwards every member to the engine's mouse, so GlobalBase.AGSMouse can
    /// hand it out as an IMouse.
    /// </summary>
    public class Mouse : IMouse
    {
        private readonly IMouse mouse;

        /// <summary>
        /// The mouse is stored unchecked; a null one fails only when the first forwarded member is
        /// used.
        /// </summary>
        public Mouse(IMouse mouse)
        {
            this.mouse = mouse;
        }

        /// <summary>
        /// Mode is a plain int, so callers cast cursor modes to it, as Room_CM_Inventory does with
        /// eModeUseinv.
        /// </summary>
        public int Mode { get { return mouse.Mode; } set { mouse.Mode = value; } }
        public bool Visible { get { return mouse.Visible; } set { mouse.Visible = value; } }
        /// <summary>
        /// xProp and yProp are read-only here; Room_GLOBAL passes them to ProcessClick and to the
        /// inventory lookup.
        /// </summary>
        public int xProp { get { return mouse.xProp; } }
        public int yProp { get { return mouse.yProp; } }

        public void ChangeModeGraphic(int cursorMode, int slot) { mouse.ChangeModeGraphic(cursorMode, slot); }
        public void ChangeModeHotspot(int cursorMode, int x, int y) { mouse.ChangeModeHotspot(cursorMode, x, y); }
        public void ChangeModeView(int cursorMode, int view) { mouse.ChangeModeView(cursorMode, view); }
        public void DisableMode(int cursorMode) { mouse.DisableMode(cursorMode); }
        public void EnableMode(int cursorMode) { mouse.EnableMode(cursorMode); }
        public int GetModeGraphic(int cursorMode) { return mouse.GetModeGraphic(cursorMode); }
        public bool IsButtonDown(MouseButton mouseButton) { return mouse.IsButtonDown(mouseButton); }
        public void SaveCursorUntilItLeaves() { mouse.SaveCursorUntilItLeaves(); }
        /// <summary>
        /// Room_GLOBAL's right-click handler calls this to step to the next cursor mode.
        /// </summary>
        public void SelectNextMode() { mouse.SelectNextMode(); }
        public void SetBounds(int left, int top, int right, int bottom) { mouse.SetBounds(left, top, right, bottom); }
        public void SetPosition(int x, int y) { mouse.SetPosition(x, y); }
        public void Update() { mouse.Update(); }
        public void UseDefaultGraphic() { mouse.UseDefaultGraphic(); }
        public void UseModeGraphic(int cursorMode) { mouse.UseModeGraphic(cursorMode); }
    }
}
