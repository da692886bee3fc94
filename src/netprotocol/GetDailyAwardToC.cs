using System;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  /// <summary>
  /// Answer to a claim, naming the claim it answers. ok is false when the server refused it: the
  /// mission is unknown, unfinished (status 0) or already claimed.
  /// </summary>
  [Serializable, ProtoContract(Name = @"GetDailyAwardToC")]
  public class GetDailyAwardToC : IExtensible
  {
    private int _id;
    private string _type = string.Empty;
    private bool _ok;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; _hasid = true; }
    }

    private bool _hasid = false;
    public bool Hasid
    {
      get { return _hasid; }
      set { _hasid = value; }
    }
    [ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string type
    {
      get { return _type; }
      set { _type = value; _hastype = true; }
    }

    private bool _hastype = false;
    public bool Hastype
    {
      get { return _hastype; }
      set { _hastype = value; }
    }
    /// <summary>
    /// Required, so false is written explicitly.
    /// </summary>
    [ProtoMember(3, IsRequired = true, Name=@"ok", DataFormat = DataFormat.Default)]
    [DefaultValue(default(bool))]
    public bool ok
    {
      get { return _ok; }
      set { _ok = value; _hasok = true; }
    }

    private bool _hasok = false;
    public bool Hasok
    {
      get { return _hasok; }
      set { _hasok = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
