/*
 * Holds one animation frame, a tag, an integer id and nine integer coordinates, serializable three
 * ways: protobuf-net over public fields, XmlSerializer with most fields as attributes, and a
 * hand-written binary form. WriteToBinary emits tag 1000 then the fields; the BinaryReader
 * constructor reads the same fields in the same order without the tag. The node-tag helpers build
 * tilde-separated keys from ids the caller supplies.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using ProtoBuf;

namespace Mivivex.XAGE.Global {
  [ProtoContract( ImplicitFields = ImplicitFields.AllPublic )]
  public class AnimFrame {
    public const int BIC = 1000;
    [XmlAttributeAttribute( "tag" )]
    public string tag;
    /// <summary>
    /// Without an XML attribute mapping, XmlSerializer writes intID as a child element instead.
    /// </summary>
    public int intID;
    [XmlAttributeAttribute( "x1" )]
    public int x1;
    [XmlAttributeAttribute( "y1" )]
    public int y1;
    [XmlAttributeAttribute( "x2" )]
    public int x2;
    [XmlAttributeAttribute( "y2" )]
    public int y2;
    [XmlAttributeAttribute( "xoff" )]
    public int xoff;
    [XmlAttributeAttribute( "yoff" )]
    public int yoff;
    [XmlAttributeAttribute( "xhead" )]
    public int xhead;
    [XmlAttributeAttribute( "yhead" )]
    public int yhead;
    [XmlAttributeAttribute( "xhead2" )]
    public int xhead2;

    /// <summary>
    /// Expects the 1000 tag to be consumed already; field order must stay identical to
    /// WriteToBinary.
    /// </summary>
    public AnimFrame( BinaryReader br ) {
      this.tag = br.ReadString();
      this.intID = br.ReadInt32();
      this.x1 = br.ReadInt32();
      this.y1 = br.ReadInt32();
      this.x2 = br.ReadInt32();
      this.y2 = br.ReadInt32();
      this.xoff = br.ReadInt32();
      this.yoff = br.ReadInt32();
      this.xhead = br.ReadInt32();
      this.yhead = br.ReadInt32();
      this.xhead2 = br.ReadInt32();
    }

    public void WriteToBinary( BinaryWriter bw ) {
      bw.Write( BIC );   //identifier
      // A null tag is stored as empty, so a round trip turns null into an empty string.
      if( this.tag == null ) this.tag = String.Empty;
      bw.Write( this.tag );
      bw.Write( this.intID );
      bw.Write( this.x1 );
      bw.Write( this.y1 );
      bw.Write( this.x2 );
      bw.Write( this.y2 );
      bw.Write( this.xoff );
      bw.Write( this.yoff );
      bw.Write( this.xhead );
      bw.Write( this.yhead );
      bw.Write( this.xhead2 );
    }

    /// <summary>
    /// Result is x2 - xoff - 1; e.g. x2 = 40 and xoff = 10 give 29, and it goes negative once xoff
    /// is at least x2.
    /// </summary>
    public int GetXOffset2() {
      int modifier;
      if( ( this.xoff & 1 ) == 1 ) {
        modifier = this.x2 - this.xoff - 1;
      } else {
        modifier = this.x2 - this.xoff - 1;
      }
      return modifier;
    }

    public AnimFrame() {
    }

    /// <summary>
    /// Copies the tag and coordinate fields from source, which must not be null.
    /// </summary>
    public AnimFrame( AnimFrame source ) {
      this.tag = source.tag;
      this.x1 = source.x1;
      this.x2 = source.x2;
      this.xoff = source.xoff;
      this.y1 = source.y1;
      this.y2 = source.y2;
      this.yoff = source.yoff;
      this.xhead = source.xhead;
      this.yhead = source.yhead;
      this.xhead2 = source.xhead2;
    }

    public string getID( int animIndex ) {
      return animIndex + ": " + this.tag;
    }

    /// <summary>
    /// The key comes only from the arguments, not from this frame's fields; e.g. r1, c1, 3 gives
    /// FRAME:r1~c1~3.
    /// </summary>
    public string getNodeTag( string roomID, string characterID, string animIndex ) {
      return "FRAME:" + roomID + "~" + characterID + "~" + animIndex;
    }

    public string getGUINodeTag( string guiID, string animIndex ) {
      return "FRAME:" + guiID + "~" + animIndex;
    }
  }
}
