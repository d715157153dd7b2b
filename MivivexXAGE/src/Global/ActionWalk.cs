/*
 * Defines four script actions (a character walk, two walkbox changes and a WHILE header), each a
 * GAction with a display string and a positional binary format. Each WriteToBinary writes the
 * class's BIC tag, then its items in a fixed order, then the type string. The matching
 * BinaryReader constructor reads the same items in the same order but not the tag, so the tag must
 * be consumed before that constructor runs. Null items are swapped for fresh defaults before
 * writing, so every record has the same item count. ActionWHILE instead writes a variable-length
 * condition list closed by the inherited BIC_ExitCollection marker.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Content;
namespace Mivivex.XAGE.Global {
  public class ActionWalk : GAction {
    /// <summary>
    /// Record tag that WriteToBinary emits before the items; each class here has its own value, 561
    /// to 564.
    /// </summary>
    public const int BIC = 561;
    public AItemObject walker;            //walker of action - always character
    /// <summary>
    /// Optional in the XNA content pipeline, so content may omit it and it stays null; toY and
    /// direction carry no such attribute.
    /// </summary>
    [ContentSerializer( Optional = true )]
    public AItem toX;                   //to x location
    public AItem toY;                   //to y location
    [ContentSerializer( Optional = true )]
    public AItemBasicBool anywhere;
    public AItemBasicString direction;
    [ContentSerializer( Optional = true )]
    public AItemBasicFloat pause;
    [ContentSerializer( Optional = true )]
    public AItemBasicBool skip;

    public ActionWalk()
      : base( "WALK" ) {
    }

    public override string getID {
      get {
        // Placeholders stand in for missing parts: no walker gives <character>, and a coordinate
        // that is null or renders as blank gives ?. Example: walker hero, toX rendering as 120,
        // toY null, direction LEFT, no pause or skip yields hero walks to 120,?, faces LEFT.
        string id = "<character>";
        if( this.walker != null ) {
          id = this.walker.objectID;
        }
        id += " walks to ";
        string _toX = string.Empty;
        string _toY = string.Empty;
        if( this.toX != null ) {
          _toX = this.toX.ToString();
        }
        if( this.toY != null ) {
          _toY = this.toY.ToString();
        }
        // Trim means a value rendering as spaces only also counts as missing.
        _toX = ( _toX.Trim() == string.Empty ? "?" : _toX );
        _toY = ( _toY.Trim() == string.Empty ? "?" : _toY );
        id += _toX + "," + _toY;

        string _direction = string.Empty;
        if( this.direction != null && this.direction.str != string.Empty ) {
          _direction = this.direction.str;
        }
        if( _direction != string.Empty ) {
          id += ", faces " + _direction;
        }

        // Pause text is appended only for a strictly positive value, so zero or negative pauses
        // leave the string unchanged; anywhere never appears in this text.
        if( this.pause != null && this.pause.fVal > 0F ) {
          id += GlobalStringHelper.GetPauseString( this.pause.fVal.ToString(), true );
        }
        if( this.skip != null && this.skip.bVal ) {
          id += " (skip)";
        }
        return id;
      }
    }

    /// <summary>
    /// Reads the items in exactly the order WriteToBinary writes them, starting after the 561 tag.
    /// Each cast throws InvalidCastException if the stream holds a different item kind in that
    /// slot. The base constructor taking WALK is not called here; type comes from the stream
    /// instead.
    /// </summary>
    public ActionWalk( BinaryReader br ) {
      this.walker = (AItemObject)AItem.CreateFromBinary( br );
      this.toX = AItem.CreateFromBinary( br );
      this.toY = AItem.CreateFromBinary( br );
      this.anywhere = (AItemBasicBool)AItem.CreateFromBinary( br );
      this.direction = (AItemBasicString)AItem.CreateFromBinary( br );
      this.pause = (AItemBasicFloat)AItem.CreateFromBinary( br );
      this.skip = (AItemBasicBool)AItem.CreateFromBinary( br );
      this.type = br.ReadString();
    }

    public override void WriteToBinary( BinaryWriter bw ) {
      bw.Write( BIC );   //identifier
      // Nulls are replaced by default items, which also updates this object, so all seven slots
      // are written and the reader's fixed sequence stays aligned.
      if( this.walker == null ) this.walker = new AItemObject();
      this.walker.WriteToBinary( bw );
      if( this.toX == null ) this.toX = new AItem();
      this.toX.WriteToBinary( bw );
      if( this.toY == null ) this.toY = new AItem();
      this.toY.WriteToBinary( bw );
      if( this.anywhere == null ) this.anywhere = new AItemBasicBool();
      this.anywhere.WriteToBinary( bw );
      if( this.direction == null ) this.direction = new AItemBasicString();
      this.direction.WriteToBinary( bw );
      if( this.pause == null ) this.pause = new AItemBasicFloat();
      this.pause.WriteToBinary( bw );
      if( this.skip == null ) this.skip = new AItemBasicBool();
      this.skip.WriteToBinary( bw );
      // BinaryWriter.Write(string) throws on null, hence the empty-string default; a round trip
      // therefore turns a null type into an empty one.
      if( this.type == null ) this.type = String.Empty;
      bw.Write( this.type );
    }
  }

  /// <summary>
  /// Action that sets a walkbox active or inactive; its record is tag 562, walkbox item, bool item,
  /// type string.
  /// </summary>
  public class ActionWalkBoxChangeActive : GAction {
    public const int BIC = 562;
    public AItemWalkBox walkbox;
    public AItemBasicBool active;

    public ActionWalkBoxChangeActive()
      : base( "WALKBOXCHANGEACTIVE" ) {
    }

    public override string getID {
      get {
        string id;
        string walkboxID = "<walkbox>";
        if( this.walkbox != null ) walkboxID = this.walkbox.walkBoxID;
        // A missing active item counts as false, so a fresh action reads as becomes inactive; e.g.
        // walkbox wb1 with active true gives WalkBox wb1 becomes active.
        bool act = this.active != null && this.active.bVal;
        if( act ) {
          id = "WalkBox " + walkboxID + " becomes active";
        } else {
          id = "WalkBox " + walkboxID + " becomes inactive";
        }
        return id;
      }
    }

    /// <summary>
    /// The 562 tag has already been read by the caller; the order here must match WriteToBinary.
    /// </summary>
    public ActionWalkBoxChangeActive( BinaryReader br ) {
      this.walkbox = (AItemWalkBox)AItem.CreateFromBinary( br );
      this.active = (AItemBasicBool)AItem.CreateFromBinary( br );
      this.type = br.ReadString();
    }

    public override void WriteToBinary( BinaryWriter bw ) {
      bw.Write( BIC );   //identifier
      if( this.walkbox == null ) this.walkbox = new AItemWalkBox();
      this.walkbox.WriteToBinary( bw );
      if( this.active == null ) this.active = new AItemBasicBool();
      this.active.WriteToBinary( bw );
      if( this.type == null ) this.type = String.Empty;
      bw.Write( this.type );
    }
  }

  /// <summary>
  /// Action that assigns a script as a walkbox's onEnter; its record is tag 563, walkbox item,
  /// script item, type string.
  /// </summary>
  public class ActionWalkBoxChangeOnEnter : GAction {
    public const int BIC = 563;
    public AItemWalkBox walkbox;
    public AItemScript onEnter;

    public ActionWalkBoxChangeOnEnter()
      : base( "WALKBOXCHANGEONENTER" ) {
    }

    public override string getID {
      get {
        string id;
        string walkboxID = "<walkbox>";
        if( this.walkbox != null ) walkboxID = this.walkbox.walkBoxID;
        string onEnterID = "<script>";
        if( this.onEnter != null ) onEnterID = this.onEnter.scriptID;
        // Example: walkbox wb1 and script doorOpen give WalkBox wb1's onEnter is set to
        // 'doorOpen'; missing parts show as <walkbox> and <script>.
        id = "WalkBox " + walkboxID + "'s onEnter is set to '" + onEnterID + "'";
        return id;
      }
    }

    public ActionWalkBoxChangeOnEnter( BinaryReader br ) {
      this.walkbox = (AItemWalkBox)AItem.CreateFromBinary( br );
      this.onEnter = (AItemScript)AItem.CreateFromBinary( br );
      this.type = br.ReadString();
    }

    public override void WriteToBinary( BinaryWriter bw ) {
      bw.Write( BIC );   //identifier
      if( this.walkbox == null ) this.walkbox = new AItemWalkBox();
      this.walkbox.WriteToBinary( bw );
      if( this.onEnter == null ) this.onEnter = new AItemScript();
      this.onEnter.WriteToBinary( bw );
      if( this.type == null ) this.type = String.Empty;
      bw.Write( this.type );
    }
  }

  /// <summary>
  /// Unlike the other actions its item count varies, so the binary form is a run of tagged
  /// conditions closed by BIC_ExitCollection.
  /// </summary>
  public class ActionWHILE : GAction {
    public const int BIC = 564;
    public List<AItemCondition> conditions;

    public ActionWHILE()
      : base( "WHILE" ) {
      this.conditions = new List<AItemCondition>();
    }

    public override string getID {
      get {
        string id = "WHILE (";
        // A non-empty joinType is placed, padded with spaces, before its own condition; e.g. A
        // with no join then B with join AND gives WHILE (A AND B), and an empty list gives WHILE
        // ().
        foreach( AItemCondition c in this.conditions ) {
          if( c.joinType != null && c.joinType != String.Empty ) id += " " + c.joinType + " ";
          id += c.ToString();
        }
        id += ")";
        return id;
      }
    }

    public ActionWHILE( BinaryReader br ) {
      this.conditions = new List<AItemCondition>();
      bool done = false;
      // Each condition is introduced by its own tag, unlike the fixed slots above. A tag matching
      // neither case is consumed and ignored while the loop keeps reading; a stream ending before
      // the terminator makes ReadInt32 throw EndOfStreamException.
      while( !done ) {
        int tag = br.ReadInt32();
        switch( tag ) {
          case AItemCondition.BIC: {
              this.conditions.Add( new AItemCondition( br ) );
              break;
            }
          case BIC_ExitCollection: {
              done = true;
              break;
            }
        }
      }
      this.type = br.ReadString();
    }

    public override void WriteToBinary( BinaryWriter bw ) {
      bw.Write( BIC );   //identifier
      // The reader expects each condition to begin with AItemCondition.BIC and the list to end
      // with the terminator, which must come before type.
      foreach( AItemCondition c in this.conditions ) c.WriteToBinary( bw );
      bw.Write( BIC_ExitCollection );   //condition collection is done now
      if( this.type == null ) this.type = String.Empty;
      bw.Write( this.type );
    }
  }
}
