/*
 * Extends GUIControl with a normalFrame string, hotX and hotY integers and a StandardMode flag,
 * serialized by protobuf-net.
 */
namespace Mivivex.XAGE.Global {
  [ProtoBuf.ProtoContract( ImplicitFields = ProtoBuf.ImplicitFields.AllPublic )]
  public class GUIControlCursor : GUIControl {
    public string normalFrame;
    public int hotX;
    public int hotY;
    public bool StandardMode;

    public GUIControlCursor() {
    }
  }
}
