/*
 * Describes one seat of a matched room as five optional fields, two strings and three integers.
 * Each has a presence flag that its setter turns on.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  /// <summary>
  /// One seat of a matched room, in seat order. A bot has an empty pid and its nickname holds a row
  /// number of the random name table as text.
  /// </summary>
  [Serializable, ProtoContract(Name = @"tPlayer")]
  public class tPlayer : IExtensible
  {
    /// <summary>
    /// Both strings start empty rather than null, so an absent field reads back as an empty string.
    /// </summary>
    private string _pid = string.Empty;
    private string _nickname = string.Empty;
    private int _tid;
    private int _lv;
    private int _skin;
    private IExtension extensionObject;
    
    /// <summary>
    /// For a human seat this is the account's pid, numeric text such as "100001" issued by
    /// AccountBook. For a bot it stays empty and so is never written.
    /// </summary>
    [ProtoMember(1, IsRequired = false, Name=@"pid", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string pid
    {
      get { return _pid; }
      set { _pid = value; _haspid = true; }
    }

    private bool _haspid = false;
    public bool Haspid
    {
      get { return _haspid; }
      set { _haspid = value; }
    }
    /// <summary>
    /// For a bot this is a random name table key written as text, so "12" stands for the row
    /// randomnameTabel._tabel[12].
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name=@"nickname", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string nickname
    {
      get { return _nickname; }
      set { _nickname = value; _hasnickname = true; }
    }

    private bool _hasnickname = false;
    public bool Hasnickname
    {
      get { return _hasnickname; }
      set { _hasnickname = value; }
    }
    [ProtoMember(3, IsRequired = false, Name=@"tid", DataFormat = DataFormat.TwosComplement)]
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
    [ProtoMember(4, IsRequired = false, Name=@"lv", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int lv
    {
      get { return _lv; }
      set { _lv = value; _haslv = true; }
    }

    private bool _haslv = false;
    public bool Haslv
    {
      get { return _haslv; }
      set { _haslv = value; }
    }
    /// <summary>
    /// Written as a varint. 0 is the default, so it is left off the wire and reads back as 0 with
    /// Hasskin false.
    /// </summary>
    [ProtoMember(5, IsRequired = false, Name=@"skin", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int skin
    {
      get { return _skin; }
      set { _skin = value; _hasskin = true; }
    }

    private bool _hasskin = false;
    public bool Hasskin
    {
      get { return _hasskin; }
      set { _hasskin = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
