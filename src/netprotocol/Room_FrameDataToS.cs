/*
 * Carries one seat's input as three optional integer fields. Each field is paired with a flag that
 * its setter turns on and that a caller may also clear directly.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  /// <summary>
  /// One seat's input for the next frame. index is the 1-based seat.
  /// </summary>
  [Serializable, ProtoContract(Name = @"Room_FrameDataToS")]
  public class Room_FrameDataToS : IExtensible
  {
    private int _kconn;
    private int _index;
    private int _input;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = false, Name=@"kconn", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int kconn
    {
      get { return _kconn; }
      set { _kconn = value; _haskconn = true; }
    }

    private bool _haskconn = false;
    public bool Haskconn
    {
      get { return _haskconn; }
      set { _haskconn = value; }
    }
    /// <summary>
    /// Seats 1 to 4 match the bytes of tFrame.player_input_14, and seats 5 to 8 those of
    /// player_input_58. 0 is not a seat, and as the default it is also the value left off the wire.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name=@"index", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int index
    {
      get { return _index; }
      set { _index = value; _hasindex = true; }
    }

    private bool _hasindex = false;
    public bool Hasindex
    {
      get { return _hasindex; }
      set { _hasindex = value; }
    }
    /// <summary>
    /// Written as a two's-complement varint, so a negative value costs ten bytes on the wire and a
    /// zero is not written at all.
    /// </summary>
    [ProtoMember(3, IsRequired = false, Name=@"input", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int input
    {
      get { return _input; }
      set { _input = value; _hasinput = true; }
    }

    private bool _hasinput = false;
    public bool Hasinput
    {
      get { return _hasinput; }
      set { _hasinput = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
