/*
 * A protobuf-net message with username, pid and short_id as optional string fields 1 to 3. Each
 * setter also sets its Has flag, a Has property can be written on its own, and fields this class
 * does not declare are kept in the extension object.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  /// <summary>
  /// Login request. All three are strings; a 0-length value is not sent.
  /// </summary>
  [Serializable, ProtoContract(Name = @"LoginGateToS")]
  public class LoginGateToS : IExtensible
  {
    /// <summary>
    /// Initialised to empty strings, so unassigned fields never read as null.
    /// </summary>
    private string _username = string.Empty;
    private string _pid = string.Empty;
    private string _short_id = string.Empty;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = false, Name=@"username", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string username
    {
      get { return _username; }
      set { _username = value; _hasusername = true; }
    }

    private bool _hasusername = false;
    public bool Hasusername
    {
      get { return _hasusername; }
      set { _hasusername = value; }
    }
    [ProtoMember(2, IsRequired = false, Name=@"pid", DataFormat = DataFormat.Default)]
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
    [ProtoMember(3, IsRequired = false, Name=@"short_id", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string short_id
    {
      get { return _short_id; }
      set { _short_id = value; _hasshort_id = true; }
    }

    private bool _hasshort_id = false;
    public bool Hasshort_id
    {
      get { return _hasshort_id; }
      set { _hasshort_id = value; }
    }
    /// <summary>
    /// Creates the extension holder only when createIfMissing is true; otherwise it may return
    /// null.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
