/*
 * A protobuf-net message with three optional fields: the UDP host, the port and the channel
 * number. Each setter also sets a matching Has flag, and fields read from the wire that this class
 * does not declare are kept in the extension object.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  /// <summary>
  /// The chat channel: the UDP address to shake hands with and the channel's number.
  /// </summary>
  [Serializable, ProtoContract(Name = @"AllocateChatToC")]
  public class AllocateChatToC : IExtensible
  {
    /// <summary>
    /// Starts as an empty string, not null, so reading ip before any value is set gives "".
    /// </summary>
    private string _ip = string.Empty;
    private int _port;
    private int __conn;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = false, Name=@"ip", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string ip
    {
      get { return _ip; }
      set { _ip = value; _hasip = true; }
    }

    private bool _hasip = false;
    public bool Hasip
    {
      get { return _hasip; }
      set { _hasip = value; }
    }
    /// <summary>
    /// TwosComplement writes the int as a varint, so a port such as 8080 takes two bytes after the
    /// tag; a value equal to the default 0 is not written.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name=@"port", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int port
    {
      get { return _port; }
      set { _port = value; _hasport = true; }
    }

    private bool _hasport = false;
    public bool Hasport
    {
      get { return _hasport; }
      set { _hasport = value; }
    }
    [ProtoMember(3, IsRequired = false, Name=@"_conn", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int _conn
    {
      get { return __conn; }
      set { __conn = value; _has_conn = true; }
    }

    private bool _has_conn = false;
    public bool Has_conn
    {
      get { return _has_conn; }
      set { _has_conn = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
