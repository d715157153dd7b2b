/*
 * Shows the inventory of a character, which is the player unless another is assigned, and maps
 * screen points to inventory objects. Hit testing treats the items as one row of itemWidth-wide
 * slots.
 */
using System;
using ProtoBuf;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Mivivex.XAGE.dll;

namespace Mivivex.XAGE.Global {

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GUIControlInventoryWindow : GUIControl, IInvWindow {

        /// <summary>
        /// Filled lazily. The getter substitutes Game1.PLAYER while this is null.
        /// </summary>
        [XmlIgnore]
        GObject _character;
        /// <summary>
        /// Fixed protobuf tag 2000 is kept apart from the implicit field numbering.
        /// </summary>
        [ProtoMember(2000)]
        public string characterID;
        public int itemHeight = 0;
        public int itemWidth = 0;
        public int ItemHeight {
            get { return itemHeight; }
        }
        public int ItemWidth {
            get { return itemWidth; }
        }

        [XmlIgnore]
        public GObject character {
            get { 
				if (_character == null) {
                    _character = Game1.PLAYER;
                }
                return _character;
			}
            set { _character = value; }
        }
        [XmlIgnore]
        public ICharacter CharacterToUse {
            get { return character as ICharacter; }
            set { character = (GObject)value; }
        }
        public int ItemCount { 
            get {
                if (character != null) return character.inventory.Count;
                else return 0;
            }
        }
        /// <summary>
        /// Returns the whole Game1.INVENTORY array whenever a character is set, whichever character
        /// that is.
        /// </summary>
        [XmlIgnore]
        public IInventoryItem[] ItemAtIndex {
			get { return character == null ? null : Game1.INVENTORY; }
        }
        [XmlIgnore]
        public int TopItem {
			get { return NotImplemented.ReturnInt("TopItem(get)");	}
			set { NotImplemented.ReturnInt("TopItem(set)"); }
        }

        public int ItemsPerRow {
			get { return NotImplemented.ReturnInt("ItemsPerRow"); }
        }

        public int RowCount {
			get { return NotImplemented.ReturnInt("RowCount");}
        }


		public void ScrollDown() {
			NotImplemented.ReturnVoid("ScrollDown");
		}

		public void ScrollUp() {
			NotImplemented.ReturnVoid("ScrollUp");
		}



		/// <summary>
		/// The box runs from left (inclusive) to left + Right (exclusive), and likewise vertically.
		/// The slot index uses the player argument's inventory, not character. The method returns
		/// true inside the box even when no item lies under the point.
		/// </summary>
		public bool IsOver(GUI parentGUI, int checkX, int checkY, GObject player, out GObject overInvObj)
		{
			overInvObj = null;
			int left = parentGUI.x + this.x;
			int top = parentGUI.y + this.y;
			int right = left + this.Right;
			int bottom = top + this.Bottom;

			if (checkX < left || checkX >= right || checkY < top || checkY >= bottom)
			{
				return false;
			}

			int relX = (checkX - parentGUI.x - this.x);
			int relY = (checkY - parentGUI.y - this.y);
			// itemWidth must be non-zero here. With itemWidth 40 and relX 95, index is 2, the
			// third item.
			int index = relX / this.itemWidth;
			if (index >= 0 && index < player.inventory.Count)
			{
				string invObjID = player.inventory[index];
				overInvObj = Game1.GC.GETObjCharFAST("GLOBAL", invObjID);
			}

			return true;
		}

    } //==============================================

}
