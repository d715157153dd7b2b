/*
 * Town room's replies for its objects and hotspots. Among the objects, only oHalberd, oFlag, oSalt
 * and oChip give an item. Every other interaction answers with the refusal line, as does every use
 * of an inventory item here, whatever the item. Looking always gets a line naming the thing, and
 * no handler reads or sets Room_GLOBAL's flags.
 */
namespace Awakener
{
    using Awakener.Base;

    /// <summary>
    /// The town. Taking an object that has an inventory item of the same name adds the item and
    /// hides the object; the room and region hooks stay empty.
    /// </summary>
    public class Room_Town : AutoRoom_Town
    {
        public override void oHalberd_Look() { player.Say("It's a halberd."); }
        public override void oHalberd_Interact()
        {
            // Adds iHalberd without checking whether the player already has it.
            player.AddInventory(iHalberd);
            // Hiding touches only this object; the item stays in the player's inventory.
            oHalberd.Visible = false;
        }
        public override void oHalberd_UseInv() { player.Say("That doesn't work."); }

        public override void oDress_Look() { player.Say("It's a dress."); }
        /// <summary>
        /// Unlike the four takeable objects, the dress only refuses; nothing is added or hidden.
        /// </summary>
        public override void oDress_Interact() { player.Say("That doesn't work."); }
        public override void oDress_UseInv() { player.Say("That doesn't work."); }

        public override void oFlag_Look() { player.Say("It's a flag."); }
        public override void oFlag_Interact()
        {
            // Same take pattern as oHalberd: the item is added first, then the object is hidden.
            player.AddInventory(iFlag);
            oFlag.Visible = false;
        }
        public override void oFlag_UseInv() { player.Say("That doesn't work."); }

        public override void oSalt_Look() { player.Say("It's salt."); }
        public override void oSalt_Interact()
        {
            // Salt is taken the same way; Room_GLOBAL's chipsalted and saltychip flags are not
            // touched.
            player.AddInventory(iSalt);
            oSalt.Visible = false;
        }
        public override void oSalt_UseInv() { player.Say("That doesn't work."); }

        public override void oVender_Look() { player.Say("It's a vending machine."); }
        /// <summary>
        /// The vending machine refuses interaction; no item comes from it.
        /// </summary>
        public override void oVender_Interact() { player.Say("That doesn't work."); }
        public override void oVender_UseInv() { player.Say("That doesn't work."); }

        public override void oChip_Look() { player.Say("It's a chip."); }
        public override void oChip_Interact()
        {
            // The chip is taken like the others; iChip is the item that Room_GLOBAL's iChip_Look
            // describes.
            player.AddInventory(iChip);
            oChip.Visible = false;
        }
        public override void oChip_UseInv() { player.Say("That doesn't work."); }

        public override void oSoda_Look() { player.Say("It's a soda."); }
        /// <summary>
        /// oSoda refuses like oVender, so neither gives an item.
        /// </summary>
        public override void oSoda_Interact() { player.Say("That doesn't work."); }
        public override void oSoda_UseInv() { player.Say("That doesn't work."); }

        /// <summary>
        /// hPlant through hOrange have only look, interact and use-inventory replies; none of them
        /// changes visibility or inventory.
        /// </summary>
        public override void hPlant_Look() { player.Say("It's a plant."); }
        public override void hPlant_Interact() { player.Say("That doesn't work."); }
        public override void hPlant_UseInv() { player.Say("That doesn't work."); }

        public override void hStatue_Look() { player.Say("It's a statue."); }
        public override void hStatue_Interact() { player.Say("That doesn't work."); }
        public override void hStatue_UseInv() { player.Say("That doesn't work."); }

        /// <summary>
        /// The door refuses interaction, so no room change happens from this hotspot.
        /// </summary>
        public override void hDoor_Look() { player.Say("It's a door."); }
        public override void hDoor_Interact() { player.Say("That doesn't work."); }
        public override void hDoor_UseInv() { player.Say("That doesn't work."); }

        public override void hToadstool_Look() { player.Say("It's a toadstool."); }
        public override void hToadstool_Interact() { player.Say("That doesn't work."); }
        public override void hToadstool_UseInv() { player.Say("That doesn't work."); }

        public override void hBarrel_Look() { player.Say("It's a barrel."); }
        public override void hBarrel_Interact() { player.Say("That doesn't work."); }
        public override void hBarrel_UseInv() { player.Say("That doesn't work."); }

        /// <summary>
        /// hSign and hSigns are separate hotspots with separate lines.
        /// </summary>
        public override void hSign_Look() { player.Say("It's a sign."); }
        public override void hSign_Interact() { player.Say("That doesn't work."); }
        public override void hSign_UseInv() { player.Say("That doesn't work."); }

        public override void hLamp_Look() { player.Say("It's a lamp."); }
        public override void hLamp_Interact() { player.Say("That doesn't work."); }
        public override void hLamp_UseInv() { player.Say("That doesn't work."); }

        public override void hSigns_Look() { player.Say("They're signs."); }
        public override void hSigns_Interact() { player.Say("That doesn't work."); }
        public override void hSigns_UseInv() { player.Say("That doesn't work."); }

        /// <summary>
        /// hBigsign's look line is its only difference from hSign's handlers.
        /// </summary>
        public override void hBigsign_Look() { player.Say("It's a big sign."); }
        public override void hBigsign_Interact() { player.Say("That doesn't work."); }
        public override void hBigsign_UseInv() { player.Say("That doesn't work."); }

        public override void hTree_Look() { player.Say("It's a tree."); }
        public override void hTree_Interact() { player.Say("That doesn't work."); }
        public override void hTree_UseInv() { player.Say("That doesn't work."); }

        /// <summary>
        /// The last hotspot, hOrange, follows the same three-reply pattern.
        /// </summary>
        public override void hOrange_Look() { player.Say("It's an orange."); }
        public override void hOrange_Interact() { player.Say("That doesn't work."); }
        public override void hOrange_UseInv() { player.Say("That doesn't work."); }
    }
}
