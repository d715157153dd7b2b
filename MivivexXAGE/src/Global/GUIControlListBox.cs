/*
 * Adds nothing to GUIControl beyond its own protobuf-net contract type.
 */
using ProtoBuf;

namespace Mivivex.XAGE.Global {
  [ProtoContract( ImplicitFields = ImplicitFields.AllPublic )]
  public class GUIControlListBox : GUIControl {
    public GUIControlListBox() {
    }
  }
}
