/*
 * Carries a string and an int as required protobuf-net fields 1 and 2. Each has a Has flag set by
 * its setter. Unknown fields pass through the extension object.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  [Serializable, ProtoContract(Name = @"ReconnectToS")]
  public class ReconnectToS : IExtensible
  {
    /// <summary>
    /// This starts as "" rather than null, so an unset pid is still written as an empty
    /// length-prefixed string because the field is required.
    /// </summary>
    private string _pid = string.Empty;
    private int _kconn;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"pid", DataFormat = DataFormat.Default)]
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
    /// <summary>
    /// Being required, kconn is written even as 0. A reader therefore gets the sender's value
    /// rather than relying on the default.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name=@"kconn", DataFormat = DataFormat.TwosComplement)]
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
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
