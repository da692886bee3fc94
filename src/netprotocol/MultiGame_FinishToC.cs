/*
 * Packs one role reference and six ints into protobuf-net fields 1 to 7. Every setter stores the
 * value and sets its Has flag, and a flag stays true even if the value is later set back to zero.
 * Members that equal their DefaultValue are left out when writing, so an unset int and an int set
 * to 0 give the same bytes. Fields this class does not declare survive a read and re-write through
 * the extension object.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  [Serializable, ProtoContract(Name = @"MultiGame_FinishToC")]
  public class MultiGame_FinishToC : IExtensible
  {
    /// <summary>
    /// A null role is skipped when writing, and Hasrole stays false until the setter runs.
    /// </summary>
    private netprotocol.tRole _role = null;
    private int _money;
    private int _won_rank_match_count;
    private int _won_match_count;
    private int _total_match_count;
    private int _rank_match_count;
    private int _rank_info;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = false, Name=@"role", DataFormat = DataFormat.Default)]
    [DefaultValue(null)]
    public netprotocol.tRole role
    {
      get { return _role; }
      set { _role = value; _hasrole = true; }
    }

    private bool _hasrole = false;
    public bool Hasrole
    {
      get { return _hasrole; }
      set { _hasrole = value; }
    }
    /// <summary>
    /// TwosComplement writes the int as a plain varint. For example, 300 takes two bytes, while -1
    /// is sign-extended to 64 bits and takes ten.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name=@"money", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int money
    {
      get { return _money; }
      set { _money = value; _hasmoney = true; }
    }

    /// <summary>
    /// Has flags are independent public properties: setting Hasmoney to false does not reset money,
    /// so the two can disagree.
    /// </summary>
    private bool _hasmoney = false;
    public bool Hasmoney
    {
      get { return _hasmoney; }
      set { _hasmoney = value; }
    }
    [ProtoMember(3, IsRequired = false, Name=@"won_rank_match_count", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int won_rank_match_count
    {
      get { return _won_rank_match_count; }
      set { _won_rank_match_count = value; _haswon_rank_match_count = true; }
    }

    private bool _haswon_rank_match_count = false;
    public bool Haswon_rank_match_count
    {
      get { return _haswon_rank_match_count; }
      set { _haswon_rank_match_count = value; }
    }
    [ProtoMember(4, IsRequired = false, Name=@"won_match_count", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int won_match_count
    {
      get { return _won_match_count; }
      set { _won_match_count = value; _haswon_match_count = true; }
    }

    private bool _haswon_match_count = false;
    public bool Haswon_match_count
    {
      get { return _haswon_match_count; }
      set { _haswon_match_count = value; }
    }
    [ProtoMember(5, IsRequired = false, Name=@"total_match_count", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int total_match_count
    {
      get { return _total_match_count; }
      set { _total_match_count = value; _hastotal_match_count = true; }
    }

    private bool _hastotal_match_count = false;
    public bool Hastotal_match_count
    {
      get { return _hastotal_match_count; }
      set { _hastotal_match_count = value; }
    }
    [ProtoMember(6, IsRequired = false, Name=@"rank_match_count", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int rank_match_count
    {
      get { return _rank_match_count; }
      set { _rank_match_count = value; _hasrank_match_count = true; }
    }

    private bool _hasrank_match_count = false;
    public bool Hasrank_match_count
    {
      get { return _hasrank_match_count; }
      set { _hasrank_match_count = value; }
    }
    /// <summary>
    /// Field numbers are the wire identity of these members. Renumbering or reusing one breaks
    /// reading bytes written with the old numbering, while the Name text does not affect the
    /// encoded bytes.
    /// </summary>
    [ProtoMember(7, IsRequired = false, Name=@"rank_info", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int rank_info
    {
      get { return _rank_info; }
      set { _rank_info = value; _hasrank_info = true; }
    }

    private bool _hasrank_info = false;
    public bool Hasrank_info
    {
      get { return _hasrank_info; }
      set { _hasrank_info = value; }
    }
    /// <summary>
    /// This is reachable only through an IExtensible reference. The unknown-field store stays null
    /// until a call passes createIfMissing as true.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
