/*
 * A protobuf-net message naming the mission by numeric id (field 1, varint) and the award kind by
 * the type string (field 2). Setting either also sets its Has flag.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  /// <summary>
  /// Claims the award of a finished mission; type is "mission_daily" or "activity".
  /// </summary>
  [Serializable, ProtoContract(Name = @"GetDailyAwardToS")]
  public class GetDailyAwardToS : IExtensible
  {
    private int _id;
    private string _type = string.Empty;
    private IExtension extensionObject;
    
    /// <summary>
    /// An id of 0 equals the default and is not written, so the receiver sees the same 0 it would
    /// get for a missing id.
    /// </summary>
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
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
