/*
 * Holds one frame's number and the packed inputs of up to eight seats; each field is optional and
 * written as a varint.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  /// <summary>
  /// One frame: each seat's input in one byte, seats 1-4 in player_input_14 and seats 5-8 in
  /// player_input_58, the lowest byte for the lowest seat.
  /// </summary>
  [Serializable, ProtoContract(Name = @"tFrame")]
  public class tFrame : IExtensible
  {
    private int _frame_sn;
    private int _player_input_14;
    private int _player_input_58;
    private IExtension extensionObject;
    
    /// <summary>
    /// Numbered from 1. Room_FrameDataToC and Room_PollFrameToC list frames newest first, so sn
    /// falls along each list.
    /// </summary>
    [ProtoMember(1, IsRequired = false, Name=@"frame_sn", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int frame_sn
    {
      get { return _frame_sn; }
      set { _frame_sn = value; _hasframe_sn = true; }
    }

    private bool _hasframe_sn = false;
    public bool Hasframe_sn
    {
      get { return _hasframe_sn; }
      set { _hasframe_sn = value; }
    }
    /// <summary>
    /// Seat k's byte is (player_input_14 &gt;&gt; 8*(k-1)) &amp; 0xFF, so seat 1 input 1 and seat 2
    /// input 3 give 0x0301, or 769. A set top bit in seat 4's byte makes the int negative, and as a
    /// varint it then takes ten bytes.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name=@"player_input_14", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int player_input_14
    {
      get { return _player_input_14; }
      set { _player_input_14 = value; _hasplayer_input_14 = true; }
    }

    private bool _hasplayer_input_14 = false;
    public bool Hasplayer_input_14
    {
      get { return _hasplayer_input_14; }
      set { _hasplayer_input_14 = value; }
    }
    /// <summary>
    /// Seat k from 5 to 8 uses a shift of 8*(k-5), so seat 6 is (player_input_58 &gt;&gt; 8) &amp;
    /// 0xFF.
    /// </summary>
    [ProtoMember(3, IsRequired = false, Name=@"player_input_58", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int player_input_58
    {
      get { return _player_input_58; }
      set { _player_input_58 = value; _hasplayer_input_58 = true; }
    }

    private bool _hasplayer_input_58 = false;
    public bool Hasplayer_input_58
    {
      get { return _hasplayer_input_58; }
      set { _hasplayer_input_58 = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
