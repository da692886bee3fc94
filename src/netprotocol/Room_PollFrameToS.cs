/*
 * Names a room, a connection key and an inclusive range of frame numbers to resend. Each is an
 * optional varint whose setter also marks it present.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  /// <summary>
  /// Asks over TCP for the frames first_frame_sn to last_frame_sn, which were lost on UDP.
  /// </summary>
  [Serializable, ProtoContract(Name = @"Room_PollFrameToS")]
  public class Room_PollFrameToS : IExtensible
  {
    private int _room_id;
    private int _kconn;
    private int _first_frame_sn;
    private int _last_frame_sn;
    private IExtension extensionObject;
    
    /// <summary>
    /// Unlike the UDP room messages, this one names its room, since it travels on the TCP
    /// connection instead.
    /// </summary>
    [ProtoMember(1, IsRequired = false, Name=@"room_id", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int room_id
    {
      get { return _room_id; }
      set { _room_id = value; _hasroom_id = true; }
    }

    private bool _hasroom_id = false;
    public bool Hasroom_id
    {
      get { return _hasroom_id; }
      set { _hasroom_id = value; }
    }
    [ProtoMember(2, IsRequired = false, Name=@"kconn", DataFormat = DataFormat.TwosComplement)]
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
    /// Frames are numbered from 1, so 0 never names a real frame; as the default, 0 is not sent.
    /// </summary>
    [ProtoMember(3, IsRequired = false, Name=@"first_frame_sn", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int first_frame_sn
    {
      get { return _first_frame_sn; }
      set { _first_frame_sn = value; _hasfirst_frame_sn = true; }
    }

    /// <summary>
    /// Turns true once first_frame_sn is assigned, including by the deserializer when the field is
    /// present on the wire.
    /// </summary>
    private bool _hasfirst_frame_sn = false;
    public bool Hasfirst_frame_sn
    {
      get { return _hasfirst_frame_sn; }
      set { _hasfirst_frame_sn = value; }
    }
    /// <summary>
    /// Together with first_frame_sn this bounds the range: first 5 and last 8 ask for four frames,
    /// and equal values ask for one.
    /// </summary>
    [ProtoMember(4, IsRequired = false, Name=@"last_frame_sn", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int last_frame_sn
    {
      get { return _last_frame_sn; }
      set { _last_frame_sn = value; _haslast_frame_sn = true; }
    }

    private bool _haslast_frame_sn = false;
    public bool Haslast_frame_sn
    {
      get { return _haslast_frame_sn; }
      set { _haslast_frame_sn = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
