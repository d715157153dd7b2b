/*
 * Turns a GUI panel into a child control that also satisfies IGUIControl, reusing GUI's position,
 * colour and serialization fields. The As… properties cast the same object to a narrower interface
 * and return null when the subclass does not implement it. getNodeTag builds a key that includes
 * the owning panel's id. The ownership and ordering members only report through NotImplemented.
 */
using ProtoBuf;

using System.Xml.Serialization;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Mivivex.XAGE.dll;




namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// The tags must stay unique and unchanged for stored controls to load as the right subclass.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [ProtoInclude(1002, typeof(GUIControlButton))]
    [ProtoInclude(1003, typeof(GUIControlInventoryWindow))]
    [ProtoInclude(1004, typeof(GUIControlLabel))]
    [ProtoInclude(1005, typeof(GUIControlCursor))]
    [ProtoInclude(1006, typeof(GUIControlSlider))]
    [ProtoInclude(1007, typeof(GUIControlListBox))]
    [ProtoInclude(1008, typeof(GUIControlTextBox))]
    public class GUIControl : GUI, IGUIControl
    {
        public bool Enabled { get; set; }
        
        /// <summary>
        /// Uses as, so the result is null unless the concrete class implements the interface.
        /// AsButton is non-null for a GUIControlButton, because that class implements IButton.
        /// </summary>
        public IButton AsButton
        {
            get
            {
                return this as IButton;
            }
        }

        public IInvWindow AsInvWindow
        {
            get
            {
                return this as IInvWindow;
            }
        }

        public ILabel AsLabel
        {
            get
            {
                return this as ILabel;
            }
        }

        public IListBox AsListBox
        {
            get
            {
                return this as IListBox;
            }
        }

        public ISlider AsSlider
        {
            get
            {
                return this as ISlider;
            }
        }

        public ITextBox AsTextBox
        {
            get
            {
                return this as ITextBox;
            }
        }

        public IGUI OwningGUI
        {
            get 
            {
                return NotImplemented.ReturnGeneric<IGUI>("OwningGUI", false); 
            }
        }

        public void BringToFront()
        {
            NotImplemented.ReturnVoid("BringToFront", false);
        }

        public void SendToBack()
        {
            NotImplemented.ReturnVoid("SendToBack", false);
        }

        /// <summary>
        /// This overloads rather than overrides the parameterless GUI version. For example, guiID
        /// "inv" and id "ok" give "GUI:inv~ok".
        /// </summary>
        public virtual string getNodeTag(string guiID)
        {
            return "GUI:"+guiID+"~"+id;
        }
    }
}
