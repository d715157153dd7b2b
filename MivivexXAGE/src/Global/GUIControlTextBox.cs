/*
 * Registers a member-less GUIControl subtype as its own protobuf-net contract.
 */
using ProtoBuf;

namespace Mivivex.XAGE.Global {
  [ProtoContract( ImplicitFields = ImplicitFields.AllPublic )]
  public class GUIControlTextBox : GUIControl {
    public GUIControlTextBox() {
    }
  }
}
