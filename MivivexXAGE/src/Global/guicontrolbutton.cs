/*
 * Defines a clickable button control. It adds three frame names, for the normal, hovered and
 * pressed looks, plus an optional click script to the GUIControl fields. Its IButton members only
 * report through NotImplemented and store nothing, so only the public fields carry data.
 */
using ProtoBuf;
using System.Xml.Serialization;


using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Mivivex.XAGE.dll;
using Microsoft.Xna.Framework.Content;


namespace Mivivex.XAGE.Global
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GUIControlButton : GUIControl, IButton
	{
        public string normalFrame;
        public string overFrame;
        public string clickFrame;

        /// <summary>
        /// The content pipeline may omit this field, so the script can be null after loading.
        /// </summary>
        [ContentSerializer(Optional = true)]
        public AItemScript clickScript;

        #region IButton 

        /// <summary>
        /// Setters here discard the value, so reading a property back after writing it returns only
        /// what NotImplemented supplies.
        /// </summary>
        [XmlIgnore]
        public bool ClipImage
        {
            get
            {
                return NotImplemented.ReturnBool("ClipImage", false);
            }
            set
            {
                NotImplemented.ReturnVoid("ClipImage", false);
            }
        }

        [XmlIgnore]
        public string Font
        {
            get
            {
                return NotImplemented.ReturnString("Font", false);
            }
            set
            {
                NotImplemented.ReturnVoid("Font", false);
            }
        }

        [XmlIgnore]
        public int Graphic
        {
            get
            {
                return NotImplemented.ReturnInt("Graphic", false);
            }
        }

        [XmlIgnore]
        public int MouseOverGraphic
        {
            get
            {
                return NotImplemented.ReturnInt("MouseOverGraphic", false);
            }
            set
            {
                NotImplemented.ReturnVoid("MouseOverGraphic", false);
            }
        }

        [XmlIgnore]
        public int NormalGraphic
        {
            get
            {
                return NotImplemented.ReturnInt("NormalGraphic", false);
            }
            set
            {
                NotImplemented.ReturnVoid("NormalGraphic", false);
            }
        }

        [XmlIgnore]
        public int PushedGraphic
        {
            get
            {
                return NotImplemented.ReturnInt("PushedGraphic", false);
            }
            set
            {
                NotImplemented.ReturnVoid("PushedGraphic", false);
            }
        }

        [XmlIgnore]
        public int TextColor
        {
            get
            {
                return NotImplemented.ReturnInt("TextColor", false);
            }
            set
            {
                NotImplemented.ReturnVoid("TextColor", false);
            }
        }

        /// <summary>
        /// This hides GUI.Text rather than overriding it. Code that holds the button as a
        /// GUIControlButton reaches these stubs. Code that holds it as a GUI or GUIControl reads
        /// and writes the inherited auto-property.
        /// </summary>
        [XmlIgnore]
        public new string Text
        {
            get
            {
                return NotImplemented.ReturnString("GUIControlButton-Text-Get", false);
            }
            set
            {
                NotImplemented.ReturnVoid("GUIControllButton-Text-Set", false);
            }
        }

        public void Animate(int view, int loop, int delay, RepeatStyle repeatStyle)
        {
            NotImplemented.ReturnVoid("Animate", false);
        }

        #endregion



        #region Constructor
        /// <summary>
        /// Runs the GUI constructor chain, which calls InitGUI to clear the hover and click flags
        /// and set opaque white.
        /// </summary>
        public GUIControlButton()
            : base()
        {



        }
        #endregion
    }

}
