/*
 * Models a named animation as an ordered list of steps, each with an animTag, a pause length, a
 * sound and a flip flag. CustomAnim's binary form is tag 1001, the id, then each step (tag 1002
 * plus its fields) and finally GAction.BIC_ExitCollection; both readers expect their own tag
 * already consumed. The move helpers reorder steps in place and return the index where the moved
 * step ends up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using ProtoBuf;

namespace Mivivex.XAGE.Global {
  [ProtoContract( ImplicitFields = ImplicitFields.AllPublic )]
  public class CustomAnim {
    public const int BIC = 1001;
    [XmlAttributeAttribute( "id" )]
    public string id;
    [XmlElementAttribute( "Step" )]
    public List<CustomAnimStep> Steps;

    public CustomAnim( BinaryReader br ) {
      this.id = br.ReadString();
      this.Steps = new List<CustomAnimStep>();
      bool finished = false;
      // Unknown tags are skipped; the loop ends only at the collection terminator, and a stream
      // that ends sooner throws EndOfStreamException.
      while( !finished ) {
        int code = br.ReadInt32();
        switch( code ) {
          case CustomAnimStep.BIC: {
              this.Steps.Add( new CustomAnimStep( br ) );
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
      foreach( CustomAnimStep step in this.Steps ) step.WriteToBinary( bw );
      bw.Write( GAction.BIC_ExitCollection );   //finish
    }

    public CustomAnim() {
      this.Steps = new List<CustomAnimStep>();
    }

    /// <summary>
    /// Builds a new list but adds the same step objects, so reordering the copy leaves source alone
    /// while editing a shared step changes both.
    /// </summary>
    public CustomAnim( CustomAnim source ) {
      this.id = source.id;
      this.Steps = new List<CustomAnimStep>();
      foreach( CustomAnimStep step in source.Steps ) {
        this.Steps.Add( step );
      }
    }

    public string getID {
      get {
        return this.id;
      }
    }

    public string getNodeTag( string roomID, string characterID ) {
      return "ANIMATION:" + roomID + "~" + characterID + "~" + this.id;
    }

    /// <summary>
    /// Inserts before removing: e.g. [A,B,C] with index 2 becomes [A,C,B,C] after Insert, then
    /// [A,C,B] after RemoveAt(3), returning 1. Index 0 or below is returned unchanged; an index at
    /// or past Count throws ArgumentOutOfRangeException.
    /// </summary>
    public int MoveStepUp( int index ) {
      if( index > 0 ) {
        this.Steps.Insert( index - 1, this.Steps[index] );
        this.Steps.RemoveAt( index + 1 );
        return index - 1;
      } else {
        return index;
      }
    }

    /// <summary>
    /// E.g. [A,B,C] with index 0: Insert at 2 gives [A,B,A,C], RemoveAt(0) gives [B,A,C], returning
    /// 1. The last index is returned unchanged.
    /// </summary>
    public int MoveStepDown( int index ) {
      if( ( index + 1 ) < this.Steps.Count ) {
        this.Steps.Insert( index + 2, this.Steps[index] );
        this.Steps.RemoveAt( index );
        return index + 1;
      } else {
        return index;
      }
    }
  }

  [ProtoContract( ImplicitFields = ImplicitFields.AllPublic )]
  public class CustomAnimStep {
    public const int BIC = 1002;
    [XmlAttributeAttribute( "animTag" )]
    public string animTag;
    [XmlAttributeAttribute( "pauseLength" )]
    public float pauseLength;
    public string sound;
    public bool flip;

    /// <summary>
    /// Reads the fields after the 1002 tag, which CustomAnim's loop has already consumed.
    /// </summary>
    public CustomAnimStep( BinaryReader br ) {
      this.animTag = br.ReadString();
      this.pauseLength = br.ReadSingle();
      this.sound = br.ReadString();
      this.flip = br.ReadBoolean();
    }

    public void WriteToBinary( BinaryWriter bw ) {
      bw.Write( BIC );   //identifier
      if( this.animTag == null ) this.animTag = String.Empty;
      bw.Write( this.animTag );
      bw.Write( this.pauseLength );
      if( this.sound == null ) this.sound = String.Empty;
      bw.Write( this.sound );
      bw.Write( this.flip );
    }

    /// <summary>
    /// Defaults are an empty tag and sound, a 0.1 pause and no flip.
    /// </summary>
    public CustomAnimStep() {
      this.animTag = String.Empty;
      this.pauseLength = 0.1F;
      this.sound = String.Empty;
      this.flip = false;
    }

    /// <summary>
    /// Copies tag, pause, sound and flip.
    /// </summary>
    public CustomAnimStep( CustomAnimStep source ) {
      this.animTag = source.animTag;
      this.pauseLength = source.pauseLength;
      this.sound = source.sound;
      this.flip = source.flip;
    }

    public string getID( int index ) {
      // Example: index 2 and animTag walk1 give 2: walk1 for followed by the helper's rendering of
      // the pause.
      string pause = GlobalStringHelper.GetSecondsString( this.pauseLength.ToString() );
      return index + ": " + this.animTag + " for " + pause;
    }

    public string getNodeTag( string roomID, string characterID, string customAnimID, int casIndex ) {
      return "CUSTOMANIMSTEP:" + roomID + "~" + characterID + "~" + customAnimID + "~" + casIndex;
    }
  }
}
