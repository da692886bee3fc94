/*
 * Holds two optional strings as protobuf-net fields 1 and 2. Each setter sets its Has flag, and a
 * value equal to the "" default is not written. Undeclared fields are kept through the extension
 * object.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  [Serializable, ProtoContract(Name = @"player")]
  public class player : IExtensible
  {
    /// <summary>
    /// Both strings start as "" so getters never return null on a fresh instance. Assigning null
    /// later sets the flag but writes nothing.
    /// </summary>
    private string _pid = string.Empty;
    private string _username = string.Empty;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = false, Name=@"pid", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string pid
    {
      get { return _pid; }
      set { _pid = value; _haspid = true; }
    }

    private bool _haspid;
    public bool Haspid
    {
      get { return _haspid; }
      set { _haspid = value; }
    }
    [ProtoMember(2, IsRequired = false, Name=@"username", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string username
    {
      get { return _username; }
      set { _username = value; _hasusername = true; }
    }

    private bool _hasusername;
    public bool Hasusername
    {
      get { return _hasusername; }
      set { _hasusername = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
