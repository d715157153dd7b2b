/*
 * Describes a view: per-direction animation names, still-frame names and flip flags, plus an
 * ordered list of ViewAnim entries each holding a customAnimID string and a LoopNo. The binary
 * form is tag 1003, id, intID, the four anim strings, four still-frame strings and four flip bools
 * in Down, Left, Right, Up order, then each ViewAnim (tag 1004, id, loop number) and
 * GAction.BIC_ExitCollection. Readers expect the leading tag already consumed, and writers turn
 * null strings into empty ones, so a round trip never restores null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Content;
using ProtoBuf;

namespace Mivivex.XAGE.Global {
  [ProtoContract( ImplicitFields = ImplicitFields.AllPublic )]
  public class GView {
    public const int BIC = 1003;
    [XmlAttributeAttribute( "id" )]
    public string id;
    public int intID;
    /// <summary>
    /// Optional entries may be absent from XNA content, leaving null strings or false flags; id,
    /// intID and ViewAnims carry no such attribute.
    /// </summary>
    [ContentSerializer( Optional = true )]
    public string animDown;
    [ContentSerializer( Optional = true )]
    public string animLeft;
    [ContentSerializer( Optional = true )]
    public string animRight;
    [ContentSerializer( Optional = true )]
    public string animUp;
    [ContentSerializer( Optional = true )]
    public string stillFrameDown;
    [ContentSerializer( Optional = true )]
    public string stillFrameLeft;
    [ContentSerializer( Optional = true )]
    public string stillFrameRight;
    [ContentSerializer( Optional = true )]
    public string stillFrameUp;
    [ContentSerializer( Optional = true )]
    //if true this animation is flipped so the character faces the opposite way
    public bool stillFlippedDown;
    [ContentSerializer( Optional = true )]
    public bool stillFlippedLeft;
    [ContentSerializer( Optional = true )]
    public bool stillFlippedRight;
    [ContentSerializer( Optional = true )]
    public bool stillFlippedUp;
    public List<ViewAnim> ViewAnims;

    /// <summary>
    /// Reads in exactly WriteToBinary's order; swapping two same-typed reads would silently mix up
    /// directions rather than fail.
    /// </summary>
    public GView( BinaryReader br ) {
      this.id = br.ReadString();
      this.intID = br.ReadInt32();
      this.animDown = br.ReadString();
      this.animLeft = br.ReadString();
      this.animRight = br.ReadString();
      this.animUp = br.ReadString();
      this.stillFrameDown = br.ReadString();
      this.stillFrameLeft = br.ReadString();
      this.stillFrameRight = br.ReadString();
      this.stillFrameUp = br.ReadString();
      this.stillFlippedDown = br.ReadBoolean();
      this.stillFlippedLeft = br.ReadBoolean();
      this.stillFlippedRight = br.ReadBoolean();
      this.stillFlippedUp = br.ReadBoolean();

      this.ViewAnims = new List<ViewAnim>();
      bool finished = false;
      // Each entry is introduced by its 1004 tag; other tags are skipped, and the list ends at the
      // terminator.
      while( !finished ) {
        int code = br.ReadInt32();
        switch( code ) {
          case ViewAnim.BIC: {
              this.ViewAnims.Add( new ViewAnim( br ) );
              break;
            }
          case GAction.BIC_ExitCollection: {
              finished = true;
              break;
            }
        }
      }
    }

    public void WriteToBinary( BinaryWriter bw ) {
      bw.Write( BIC );   //identifier
      if( this.id == null ) this.id = String.Empty;
      bw.Write( this.id );
      bw.Write( this.intID );
      if( this.animDown == null ) this.animDown = String.Empty;
      bw.Write( this.animDown );
      if( this.animLeft == null ) this.animLeft = String.Empty;
      bw.Write( this.animLeft );
      if( this.animRight == null ) this.animRight = String.Empty;
      bw.Write( this.animRight );
      if( this.animUp == null ) this.animUp = String.Empty;
      bw.Write( this.animUp );
      if( this.stillFrameDown == null ) this.stillFrameDown = String.Empty;
      bw.Write( this.stillFrameDown );
      if( this.stillFrameLeft == null ) this.stillFrameLeft = String.Empty;
      bw.Write( this.stillFrameLeft );
      if( this.stillFrameRight == null ) this.stillFrameRight = String.Empty;
      bw.Write( this.stillFrameRight );
      if( this.stillFrameUp == null ) this.stillFrameUp = String.Empty;
      bw.Write( this.stillFrameUp );
      bw.Write( this.stillFlippedDown );
      bw.Write( this.stillFlippedLeft );
      bw.Write( this.stillFlippedRight );
      bw.Write( this.stillFlippedUp );
      // ViewAnims must not be null here; both constructors shown set it.
      foreach( ViewAnim viewAnim in this.ViewAnims ) {
        viewAnim.WriteToBinary( bw );
      }
      bw.Write( GAction.BIC_ExitCollection );   //finish
    }

    public GView() {
      this.ViewAnims = new List<ViewAnim>();
    }

    public string getID() {
      return this.id;
    }

    public string getNodeTag( string roomID, string characterID ) {
      return "VIEW:" + roomID + "~" + characterID + "~" + this.id;
    }

    /// <summary>
    /// Same insert-then-remove swap as for steps: [P,Q] with index 1 becomes [Q,P,Q], then [Q,P],
    /// returning 0; index 0 is returned unchanged.
    /// </summary>
    public int MoveViewAnimUp( int index ) {
      if( index > 0 ) {
        this.ViewAnims.Insert( index - 1, this.ViewAnims[index] );
        this.ViewAnims.RemoveAt( index + 1 );
        return index - 1;
      } else {
        return index;
      }
    }

    /// <summary>
    /// [P,Q] with index 0: Insert at 2 gives [P,Q,P], RemoveAt(0) gives [Q,P], returning 1; the
    /// last index stays put.
    /// </summary>
    public int MoveViewAnimDown( int index ) {
      if( ( index + 1 ) < this.ViewAnims.Count ) {
        this.ViewAnims.Insert( index + 2, this.ViewAnims[index] );
        this.ViewAnims.RemoveAt( index );
        return index + 1;
      } else {
        return index;
      }
    }
  }

  [ProtoContract( ImplicitFields = ImplicitFields.AllPublic )]
  public class ViewAnim {
    public const int BIC = 1004;
    [XmlAttributeAttribute( "customAnimID" )]
    public string customAnimID;
    public int LoopNo;

    /// <summary>
    /// Called once GView's loop has read the 1004 tag.
    /// </summary>
    public ViewAnim( BinaryReader br ) {
      this.customAnimID = br.ReadString();
      this.LoopNo = br.ReadInt32();
    }

    public void WriteToBinary( BinaryWriter bw ) {
      bw.Write( BIC );   //identifier
      if( this.customAnimID == null ) this.customAnimID = String.Empty;
      bw.Write( this.customAnimID );
      bw.Write( this.LoopNo );
    }

    public ViewAnim() {
    }

    /// <summary>
    /// Stores both values as given, including a null id, which WriteToBinary later writes as empty.
    /// </summary>
    public ViewAnim( string customAnimID, int loopNo ) {
      this.customAnimID = customAnimID;
      this.LoopNo = loopNo;
    }

    public string getID( int index ) {
      return index + ": " + this.customAnimID;
    }

    /// <summary>
    /// Example: r1, c1, v1 and 0 give VIEWANIM:r1~c1~v1~0; the key is built only from the
    /// arguments.
    /// </summary>
    public string getNodeTag( string roomID, string characterID, string viewID, int animNum ) {
      return "VIEWANIM:" + roomID + "~" + characterID + "~" + viewID + "~" + animNum;
    }
  }
}
