/*
 * Exposes the ISlider properties (graphics, handle offset, range and value). Each getter returns
 * NotImplemented.ReturnInt for its property name, and each setter only passes that name to
 * NotImplemented.ReturnVoid, so no value is stored. The class declares no public fields, so it
 * adds nothing under ImplicitFields.AllPublic.
 */
using ProtoBuf;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Mivivex.XAGE.dll;

namespace Mivivex.XAGE.Global {
    [ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllPublic)]
    public class GUIControlSlider : GUIControl, ISlider {
        public int BackgroundGraphic {
			get { return NotImplemented.ReturnInt("BackgroundGraphic");	}
			set { NotImplemented.ReturnVoid("BackgroundGraphic"); 	}
        }
        public int HandleGraphic {
			get { return NotImplemented.ReturnInt("HandleGraphic");	}
			set { NotImplemented.ReturnVoid("HandleGraphic"); }
        }
        public int HandleOffset {
			get { return NotImplemented.ReturnInt("HandleOffset");	}
			set { NotImplemented.ReturnVoid("HandleOffset"); }
        }
        public int Max {
			get { return NotImplemented.ReturnInt("Max");	}
			set { NotImplemented.ReturnVoid("Max"); }
        }
        public int Min {
			get { return NotImplemented.ReturnInt("Min");	}
			set { NotImplemented.ReturnVoid("Min"); }
        }
        public int Value {
			get { return NotImplemented.ReturnInt("Value");	}
			set { NotImplemented.ReturnVoid("Value"); }
        }

    } //==============================================

}
