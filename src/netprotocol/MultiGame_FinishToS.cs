/*
 * Carries four numeric or bool values and a string as protobuf-net fields 1 to 5. Each setter
 * records its value and sets a matching Has flag, which callers can read or reset on its own.
 * Values equal to their DefaultValue, which are 0, false and "", are not written. Undeclared
 * fields pass through the extension object.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  [Serializable, ProtoContract(Name = @"MultiGame_FinishToS")]
  public class MultiGame_FinishToS : IExtensible
  {
    private int _tid;
    private int _exp_inc;
    private int _money_inc;
    private bool _is_win;
    /// <summary>
    /// This starts as an empty string rather than null, to match DefaultValue(""), so an untouched
    /// battle_type reads as "" and is not written.
    /// </summary>
    private string _battle_type = string.Empty;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = false, Name=@"tid", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int tid
    {
      get { return _tid; }
      set { _tid = value; _hastid = true; }
    }

    private bool _hastid = false;
    public bool Hastid
    {
      get { return _hastid; }
      set { _hastid = value; }
    }
    [ProtoMember(2, IsRequired = false, Name=@"exp_inc", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int exp_inc
    {
      get { return _exp_inc; }
      set { _exp_inc = value; _hasexp_inc = true; }
    }

    private bool _hasexp_inc = false;
    public bool Hasexp_inc
    {
      get { return _hasexp_inc; }
      set { _hasexp_inc = value; }
    }
    [ProtoMember(3, IsRequired = false, Name=@"money_inc", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int money_inc
    {
      get { return _money_inc; }
      set { _money_inc = value; _hasmoney_inc = true; }
    }

    private bool _hasmoney_inc = false;
    public bool Hasmoney_inc
    {
      get { return _hasmoney_inc; }
      set { _hasmoney_inc = value; }
    }
    /// <summary>
    /// A bool goes out as a varint 0 or 1. Because the default is false, false is left off the
    /// wire, and a reader still sees false.
    /// </summary>
    [ProtoMember(4, IsRequired = false, Name=@"is_win", DataFormat = DataFormat.Default)]
    [DefaultValue(default(bool))]
    public bool is_win
    {
      get { return _is_win; }
      set { _is_win = value; _hasis_win = true; }
    }

    private bool _hasis_win = false;
    public bool Hasis_win
    {
      get { return _hasis_win; }
      set { _hasis_win = value; }
    }
    [ProtoMember(5, IsRequired = false, Name=@"battle_type", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string battle_type
    {
      get { return _battle_type; }
      // Assigning null also sets the flag, but protobuf-net writes nothing for a null string.
      set { _battle_type = value; _hasbattle_type = true; }
    }

    /// <summary>
    /// This flag has no initializer, unlike the others, but a bool field starts as false, so it
    /// behaves the same.
    /// </summary>
    private bool _hasbattle_type;
    public bool Hasbattle_type
    {
      get { return _hasbattle_type; }
      set { _hasbattle_type = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
