/*
 * Describes an interface panel: its raw position and size, colour channels, texture and alpha map,
 * named animation frames and a list of child controls. protobuf-net and XmlSerializer both save
 * it, and runtime-only or derived members are marked XmlIgnore so XML holds only the raw fields.
 * The public X and Y properties convert through Game1 in both directions. SetPosition, Left, Top,
 * the hit test and the rectangles all use the raw values instead. Child controls are found by
 * string or integer id, and ComparerGUI sorts panels by z-order, ascending or descending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

using Mivivex.XAGE.dll; 
using System.Xml.Serialization;
using  XNA = Microsoft.Xna.Framework;
using XNAG = Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;



namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// XmlInclude lets XmlSerializer accept these subclasses wherever a GUI is declared. The
    /// ProtoInclude tags must stay unique and unchanged for saved data to keep loading.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [XmlInclude(typeof(GUIControl))]
    [XmlInclude(typeof(GUICursor))]
    [ProtoInclude(1001, typeof(GUIControl))]
    [ProtoInclude(1000, typeof(GUICursor))]
    [XmlInclude(typeof(GUIControlButton))]
    [XmlInclude(typeof(GUIControlInventoryWindow))]
    [XmlInclude(typeof(GUIControlLabel))]
    [XmlInclude(typeof(GUIControlTextBox))]
    [XmlInclude(typeof(GUIControlListBox))]
    [XmlInclude(typeof(GUIControlCursor))]
    [XmlInclude(typeof(GUIControlSlider))]
    public class GUI : IGUI 
    {
        

        /// <summary>
        /// Writes the raw x and y directly, skipping the Game1 conversion that X and Y apply, and
        /// leaves xyPos unchanged.
        /// </summary>
        public void SetPosition(int x, int y)        
        {
            this.x = x;
            this.y = y;
        }

        public void SetSize(int width, int height)
        {
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// Only reports through NotImplemented; the panel's position does not change.
        /// </summary>
        public void Centre()
        {
            Mivivex.XAGE.dll.NotImplemented.ReturnVoid("Centre", false);
        }

        
        


        

        [ContentSerializer(Optional = true)]
        [XmlAttribute("id")]
        public string id;
        /// <summary>
        /// Integer id matched by the int overloads of GetControl and GetControlIndex. It is kept
        /// separately from the string id.
        /// </summary>
        public int intID;

        public int x;
        public int y;
        public int z;

        public int width;
        public int height;

        /// <summary>
        /// checkOver sets over on every test. click is set by subclasses when they handle a click,
        /// as the dialogue-option button does.
        /// </summary>
        public bool over;
        public bool click;
        /// <summary>
        /// InitGUI does not set this, so a panel built in code starts hidden unless something sets
        /// visible.
        /// </summary>
        public bool visible;
        [XmlIgnore]
        public bool show;

        [ContentSerializer(Optional = true)]
        public string visibleOption;
        public int popupYPos = 0;

        /// <summary>
        /// The channels are floats on a 0–255 scale. InitGUI sets all four to 255, colourAll casts
        /// each one to a byte, and Transparency reads and writes colourAlpha.
        /// </summary>
        public float colourRed;
        public float colourGreen;
        public float colourBlue;
        public float colourAlpha;

        [XmlIgnore]
        public XNAG.Texture2D Texture;
        [XmlIgnore]
        public BooleanMatrix AlphaMap;
        
        /// <summary>
        /// Backing store for xyPos only. Writing x or y directly does not update it, so xyPos can
        /// differ from x and y.
        /// </summary>
        private XNA.Vector2 _xyPos = new XNA.Vector2();
        [XmlIgnore]
        public XNA.Vector2 xyPos
        {
            get { return _xyPos; }
            // Truncates the vector toward zero into the raw x and y but keeps the unrounded
            // vector. For example, (12.7, 5.2) gives x 12 and y 5.
            set 
            {
                this.x = (int)value.X;
                this.y = (int)value.Y;
                _xyPos = value; 
            }
        }


        public string textureRef = string.Empty;
        /// <summary>
        /// Children in list order. Both the id lookups and the index lookups return the first match
        /// in this order.
        /// </summary>
        public List<GUIControl> controls = new List<GUIControl>();

        public List<AnimFrame> Anims = new List<AnimFrame>();

        [XmlIgnore]
        public XNA.Rectangle animRect = new XNA.Rectangle();

        int _currentFrame = 0;
     
        [ProtoMember(2000)]
        public int currentFrame
        {
            get { return _currentFrame; }
            // The index is stored even when it is out of range or Anims is null; the is test also
            // fails for null. animRect changes only for an index inside Anims, so an invalid frame
            // keeps the previous rectangle.
            set
            {
                _currentFrame = value;
                if (this.Anims is List<AnimFrame>)
                    if (value >= 0)
                        if (value < this.Anims.Count)
                        {
                            this.animRect = new XNA.Rectangle(Anims[value].x1, Anims[value].y1, Anims[value].x2, Anims[value].y2);
                        }
            }
        }
        
        /// <summary>
        /// Unlike SetPosition and xyPos, X converts through Game1 on both reads and writes, so it
        /// is not the raw x.
        /// </summary>
        [XmlIgnore]
        public int X
        {
            get
            {
                return Game1.AdjustCoordinateDown(this.x);
            }
            set
            {
                this.x = Game1.AdjustCoordinateUp(value);
            }
        }

        [XmlIgnore]
        public int Y
        {
            get
            {
                return Game1.AdjustCoordinateDown(this.y);
            }
            set
            {
                this.y = Game1.AdjustCoordinateUp(value);
            }
        }

        /// <summary>
        /// Builds a new array on every call, so changing the array does not change controls. The
        /// control objects themselves are shared.
        /// </summary>
        [XmlIgnore]
        public IGUIControl[] Controls { get { return this.controls.ToArray(); } }

        [XmlIgnore]
        public int ControlCount {get { return this.controls.Count; }}

        [XmlIgnore]
        public bool Visible
        {
            get
            {
                return this.visible;
            }
            set
            {
                this.visible = value;
            }
        }

        [XmlIgnore]
        public int Height
        {
            get
            {
                return this.height;
            }
            set
            {
                this.height = value;
            }
        }

        [XmlIgnore]
        public int Width
        {
            get
            {
                return this.width;
            }
            set
            {
                this.width = value;
            }
        }

        /// <summary>
        /// The getter inverts the scaled alpha, so an alpha that scales to 100 reads as 0
        /// transparency. The setter scales |100 − value|: 30 stores Scale100to255(70), and 130
        /// stores Scale100to255(30).
        /// </summary>
        [XmlIgnore]
        public int Transparency
        {
            get
            {
                int t = Game1.Scale255to100((byte)this.colourAlpha);

                t = 100 - t;

                return t;

            }
            set
            {
                int t = value;

                t = 100 - t;

                t = Math.Abs(t);

                this.colourAlpha = Game1.Scale100to255(t);
            }
        }

        /// <summary>
        /// This and the stubs below only report through NotImplemented. Values passed to their
        /// setters are not stored, and reads return whatever NotImplemented supplies.
        /// </summary>
        [XmlIgnore]
        public int BackgroundGraphic
        {
            get
            {
                return NotImplemented.ReturnInt("BackgroundGraphic", false);
            }
            set
            {
                NotImplemented.ReturnVoid("BackgroundGraphic", false);
            }
        }

        [XmlIgnore]
        public bool Clickable
        {
            get
            {
                return NotImplemented.ReturnBool("Clickable(GUI)", false);
            }
            set
            {
                NotImplemented.ReturnVoid("Clickable(GUI)", false);
            }
        }

        [XmlIgnore]
        public int ID
        {
            get
            {
                return NotImplemented.ReturnInt("ID", false);
            }
        }

        [XmlIgnore]
        public int ZOrder
        {
            get
            {
                return this.z;
            }
            set
            {
                this.z = value;
            }
        }

        /// <summary>
        /// Returns the first child whose id matches under the StrEquals extension, or null when
        /// none matches.
        /// </summary>
        public IGUIControl GetControl(string controlID)
        {
            foreach (GUIControl gc in this.controls)
            {
                if (gc.id.StrEquals(controlID))
                {
                    return gc;
                }
            }

            return null;
        }

        public IGUIControl GetControl(int controlIntID)
        {
            foreach (GUIControl gc in this.controls)
            {
                if (gc.intID == controlIntID)
                {
                    return gc;
                }
            }

            return null;
        }

        /// <summary>
        /// Orders panels by ascending z. ComparerGUI uses this for sorting.
        /// </summary>
        public int CompareTo(GUI gui2)
        {

            return this.ZOrder.CompareTo(gui2.ZOrder);
        }

        #region GUI Memebers

        [XmlIgnore]
        public int Top
        {
            get
            {
                return this.y;
            }
        }

        /// <summary>
        /// Bottom and Right are one past the last covered pixel, which matches checkOver. For y 10
        /// and height 5, Bottom is 15 and rows 10 to 14 hit.
        /// </summary>
        [XmlIgnore]
        public int  Bottom 
        {
            get
            {
                return this.y + this.height;
            }
        }

        [XmlIgnore]
        public int Left
        {
            get
            {
                return this.x;
            }
        }

        [XmlIgnore]
        public int Right
        {
            get
            {
                return this.x + this.width;
            }
        }

        public XNA.Rectangle GetRectangle()
        { 
            return new XNA.Rectangle(this.x, this.y, this.width, this.height);
        }

        
        /// <summary>
        /// Offsets by the parent's raw x and y, which places a control's rectangle in screen space
        /// when its own x and y are relative to that parent.
        /// </summary>
        public XNA.Rectangle GetRectangle(GUI parentGui)
        {
            return new XNA.Rectangle(this.x + parentGui.x, this.y + parentGui.y, this.width, this.height);
        }

        /// <summary>
        /// Reused buffer. colourAll refreshes all four channels on each read, and because Color is
        /// a value type callers get a copy.
        /// </summary>
        XNA.Color _colourAll = new XNA.Color();
        public XNA.Color colourAll
        {
            get 
            {

                _colourAll.A = (byte)this.colourAlpha;
                _colourAll.B = (byte)this.colourBlue;
                _colourAll.G = (byte)this.colourGreen;
                _colourAll.R = (byte)this.colourRed;

                return _colourAll; 
            
            }
        }

        
        #endregion




        [ContentSerializer(Optional = true)]
        public string Text 
        { 
            get; 
            set; 
        }

        
        
        #region GUI Functions

        
        /// <summary>
        /// Both constructors end in InitGUI. The parameterless one is the one serializers and
        /// subclasses use.
        /// </summary>
        public GUI() : base()
        {
            this.InitGUI();
        }

        public GUI(string id, int x, int y)
        {
            this.x = x;
            this.y = y;
            this.id = id;
            this.InitGUI(); 
        }

        /// <summary>
        /// Resets the hover and click flags and sets opaque white. The id, position, visibility and
        /// lists are left untouched.
        /// </summary>
        private void InitGUI()
        {
            over = false;
            click = false;
            popupYPos = 0;
            colourAlpha = 255;
            colourBlue = 255;
            colourGreen = 255;
            colourRed = 255;
        }

        public override string ToString()
        {
            return id;
        }

        public virtual string getNodeTag()
        {
            return "GUI:"+id;
        }

        /// <summary>
        /// Static and mutable, so a change here affects every panel that draws with these colours.
        /// </summary>
        public static Microsoft.Xna.Framework.Color normalColour = new Microsoft.Xna.Framework.Color(10, 40, 10);
        
        public static Microsoft.Xna.Framework.Color overColour = new Microsoft.Xna.Framework.Color(10, 200, 10);

        public static Microsoft.Xna.Framework.Color clickColour = new Microsoft.Xna.Framework.Color(20, 200, 20);

        public static Microsoft.Xna.Framework.Color backColour = new Microsoft.Xna.Framework.Color(5, 50, 5);

        /// <summary>
        /// Returns the index of the first frame whose tag matches exactly, or -1 when no frame
        /// matches.
        /// </summary>
        public int GetAnimIndex(string tag)
        {
            int r = 0;
            foreach (AnimFrame af in this.Anims)
            {
                if (af.tag == tag)
                {
                    return r;
                }
                r++;
            }
            return -1;
        }

        /// <summary>
        /// Sets static default sizes on the button classes, so the change affects every button that
        /// reads those defaults.
        /// </summary>
        public static void ReSizeGUIButtons()
        {
            GUIButtonVerb.defaultSize = new XNA.Vector2(40, 12);
            GUIButtonInventory.defaultSize = new XNA.Vector2(32, 19);
            GUIButtonArrow.defaultSize = new XNA.Vector2(20, 19);
            
        }
        
        public virtual void SetGUIButton()
        {

        }

        // Clickable?
        public bool checkOver(int xPos, int yPos)
        {
            // Tests half-open ranges on the raw coordinates: with x 10 and width 20, xPos 10 to 29
            // hits and 30 misses. It also sets over as a side effect.
            if ((xPos >= this.x) && (xPos < this.x + this.width))
            {
                if ((yPos >= this.y) && (yPos < this.y + this.height))
                {
                    this.over = true;
                    return true;
                }
            }
            this.over = false;
            return false;
        }

        /// <summary>
        /// The base does nothing on a click; clickable subclasses override this.
        /// </summary>
        public virtual void DoClick(ref GameContent GC, ref GObject PLAYER)
        {

        }

        public virtual void DoAlternativeClick(ref GameContent GC, ref GObject PLAYER)
        {
            

        }

        public virtual void Draw(ref GameContent GC, ref GObject PLAYER, XNAG.GraphicsDevice graphics, XNAG.SpriteBatch spriteBatch, XNA.Vector2 buttonPos,
            
            XNAG.SpriteFont VerbFont, XNA.Color buttonColour)
        {
            //### Overridden in Buttons. 

        }


        /// <summary>
        /// Returns the first child index whose id is equal under ordinal ==, or -1 when none
        /// matches.
        /// </summary>
        public int GetControlIndex(string ID)
        {
            int r = 0;

            foreach (GUIControl c in this.controls)
            {
                if (c.id == ID)
                    return r;

                r++;
            }

            return -1;
        }

        public int GetControlIndex(int intID)
        {
            int r = 0;
            foreach (GUIControl c in this.controls)
            {
                if (c.intID == intID)
                    return r;
                r++;
            }

            return -1;

        }

        #endregion

    }

    /// <summary>
    /// Sorts panels by z-order. Passing true gives descending order because Compare swaps the
    /// arguments.
    /// </summary>
    public class ComparerGUI : IComparer<GUI>
    {
        bool reverse;

        public ComparerGUI(bool reverse)
        {
            this.reverse = reverse;
        }

        public int Compare(GUI obj1, GUI obj2)
        {

            if (reverse) return obj2.CompareTo(obj1);

            return obj1.CompareTo(obj2);
        }
    }
}
