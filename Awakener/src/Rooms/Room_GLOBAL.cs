/*
 * Global script for the state and input that every room shares. It keeps the game-wide flags as
 * public fields, routes mouse clicks by button, and runs the pause menu. The save and load buttons
 * share SaveSlot, and the display and full-screen buttons apply their change and then refresh
 * their label. It also gives the shared characters and inventory items their look, interact and
 * use-inventory replies, and interacting with a talking character starts its dialog. Inventory
 * clicks go through the SelectInventory and DeSelectInventory hooks rather than setting the active
 * item directly.
 */
namespace Awakener
{
    using System;
    using Awakener.Base;
    using Mivivex.XAGE.Global;

    /// <summary>
    /// The global script: the game's shared variables, mouse clicks, the menu buttons and the
    /// characters that are in every room.
    /// </summary>
    public class Room_GLOBAL : AutoRoom_GLOBAL
    {
        /// <summary>
        /// The slot btnSave_OnClick saves to and btnLoad_OnClick and Intro's Continue restore.
        /// </summary>
        public const int SaveSlot = 1;

        /// <summary>
        /// The global variables; public fields, so they are saved with the script state.
        /// </summary>
        public bool guardtalking;
        public bool girltalking;
        public bool chipsalted;
        public bool pigeonfed;
        public int assassinmessage;
        public bool clotheswanted;
        public bool impmana;
        public bool password;
        public bool assassintalk;
        public bool saltychip;
        public bool guardloser;

        /// <summary>
        /// Left click: runs the click at the mouse in the current mode. Right click: next mode.
        /// Left click on an item in the inventory bar: it becomes the active item, or stops being it.
        /// </summary>
        public override void on_mouse_click(MouseButton button)
        {
            // The cursor mode is read at click time and passed with the point, so the mode in
            // force when the button is pressed decides the action.
            if (button == eMouseLeft)
            {
                ProcessClick(mouse.xProp, mouse.yProp, mouse.Mode);
            }
            else if (button == eMouseRight)
            {
                mouse.SelectNextMode();
            }
            else if (button == eMouseLeftInv)
            {
                // The item is compared by reference with the active item: clicking the active item
                // again clears it, and clicking any other item makes that one active.
                IInventoryItem item = InventoryItem.engine.GetInventoryAtScreenXY(mouse.xProp, mouse.yProp);
                if (player.ActiveInventory == item)
                {
                    DeSelectInventory();
                }
                else
                {
                    SelectInventory(item);
                }
            }
        }

        public override void UpdateHotSpotAndInventory()
        {
            UpdateHotSpotLabel();
            UpdateInventory();
        }

        /// <summary>
        /// The label shows Full screen or Windowed from the current setting; it is called when the
        /// menu opens and after each toggle.
        /// </summary>
        public override void UpdateFullScreenDisplay() { lblFullScreen.Text = GetFullScreen() ? "Full screen" : "Windowed"; }
        /// <summary>
        /// The label shows the DisplayStyle value's enum name.
        /// </summary>
        public override void UpdateDisplayStyleDisplay() { lblDisplayMode.Text = GetDisplayStyle().ToString(); }

        /// <summary>
        /// Opens the menu, a modal popup: the engine pauses play while it shows.
        /// </summary>
        public override void ButtonPause_OnClick(IGUIControl control, MouseButton button)
        {
            // Both labels are refreshed before the menu shows, so it opens with the current
            // settings rather than the ones from its last opening.
            UpdateFullScreenDisplay();
            UpdateDisplayStyleDisplay();
            gMenu.Visible = true;
        }

        /// <summary>
        /// Save, load and Intro's Continue all use the one slot, so each save overwrites the last.
        /// </summary>
        public override void btnLoad_OnClick(IGUIControl control, MouseButton button) { RestoreGameSlot(SaveSlot); }
        public override void btnSave_OnClick(IGUIControl control, MouseButton button) { SaveGameSlot(SaveSlot, "Saved game"); }
        public override void btnNewGame_OnClick(IGUIControl control, MouseButton button) { RestartGame(); }
        /// <summary>
        /// Quit passes 0 to QuitGame, as the Intro and Outro rooms do.
        /// </summary>
        public override void btnQuit_OnClick(IGUIControl control, MouseButton button) { QuitGame(0); }

        /// <summary>
        /// Steps to the next display style, wrapping after the last.
        /// </summary>
        public override void btnDisplayMode_OnClick(IGUIControl control, MouseButton button)
        {
            // Wraps through the enum's values by count, which assumes they run from 0 to n-1; with
            // three values, style 2 becomes (2+1)%3 = 0.
            SetDisplayStyle((DisplayStyle)(((int)GetDisplayStyle() + 1) % Enum.GetValues<DisplayStyle>().Length));
            ApplyGraphicalChanges();
            UpdateDisplayStyleDisplay();
        }

        public override void btnToggleFullScreen_OnClick(IGUIControl control, MouseButton button)
        {
            // Toggles from the current value, so each click flips between full screen and
            // windowed.
            SetFullScreen(!GetFullScreen());
            ApplyGraphicalChanges();
            UpdateFullScreenDisplay();
        }

        /// <summary>
        /// Accept and Cancel both only hide the menu; display and full-screen changes were already
        /// applied when their buttons were clicked, so Cancel does not undo them.
        /// </summary>
        public override void btnAccept_OnClick(IGUIControl control, MouseButton button) { gMenu.Visible = false; }
        public override void btnCancel_OnClick(IGUIControl control, MouseButton button) { gMenu.Visible = false; }

        /// <summary>
        /// cAunt opens dAunt1 here, and cMerchant opens dChanter.
        /// </summary>
        public override void cGuard_Interact() { dGuard.Start(); }
        public override void cSnacks_Interact() { dSnacks.Start(); }
        public override void cAunt_Interact() { dAunt1.Start(); }
        public override void cAssassin_Interact() { dAssassin.Start(); }
        public override void cMerchant_Interact() { dChanter.Start(); }
        public override void cCleric_Interact() { dCleric.Start(); }
        public override void cImp_Interact() { dImp.Start(); }
        /// <summary>
        /// cPigeon and cSleeper have no dialog and get the refusal line.
        /// </summary>
        public override void cPigeon_Interact() { player.Say("That doesn't work."); }
        public override void cSleeper_Interact() { player.Say("That doesn't work."); }

        /// <summary>
        /// Using any item on any shared character gets the same refusal, whatever the active item
        /// is.
        /// </summary>
        public override void cGuard_UseInv() { player.Say("That doesn't work."); }
        public override void cSnacks_UseInv() { player.Say("That doesn't work."); }
        public override void cPigeon_UseInv() { player.Say("That doesn't work."); }
        public override void cAunt_UseInv() { player.Say("That doesn't work."); }
        public override void cAssassin_UseInv() { player.Say("That doesn't work."); }
        public override void cMerchant_UseInv() { player.Say("That doesn't work."); }
        public override void cCleric_UseInv() { player.Say("That doesn't work."); }
        public override void cImp_UseInv() { player.Say("That doesn't work."); }
        public override void cSleeper_UseInv() { player.Say("That doesn't work."); }

        /// <summary>
        /// The player names the character; no state changes.
        /// </summary>
        public override void cGuard_Look() { player.Say("It's the guard."); }
        public override void cSnacks_Look() { player.Say("It's Snacks."); }
        public override void cPigeon_Look() { player.Say("It's a pigeon."); }
        public override void cAunt_Look() { player.Say("It's the aunt."); }
        public override void cAssassin_Look() { player.Say("It's the assassin."); }
        public override void cMerchant_Look() { player.Say("It's the merchant."); }
        public override void cCleric_Look() { player.Say("It's the cleric."); }
        public override void cImp_Look() { player.Say("It's the imp."); }
        public override void cSleeper_Look() { player.Say("It's a sleeper."); }

        /// <summary>
        /// The item look lines leave game state unchanged.
        /// </summary>
        public override void iSalt_Look() { player.Say("It's salt."); }
        public override void iFlag_Look() { player.Say("It's a flag."); }
        public override void iHalberd_Look() { player.Say("It's a halberd."); }
        public override void iChip_Look() { player.Say("It's a chip."); }
        public override void iCola_Look() { player.Say("It's a cola."); }
        public override void iPennies_Look() { player.Say("They're pennies."); }
        public override void iDollar_Look() { player.Say("It's a dollar."); }
        public override void iSpirit_Look() { player.Say("It's a spirit."); }
        public override void iDagger_Look() { player.Say("It's a dagger."); }
        public override void iNote_Look() { player.Say("It's a note."); }
    }
}
