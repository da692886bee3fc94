using System;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  /// <summary>
  /// The game server's address and the account pid for this device. The pid is new when the
  /// username sent was empty or unknown, so the client keeps it for the next start.
  /// </summary>
  [Serializable, ProtoContract(Name = @"TouchDogHeadToC")]
  public class TouchDogHeadToC : IExtensible
  {
    private string _ip = string.Empty;
    private int _port;
    private string _pid = string.Empty;
    private IExtension extensionObject;
    
    /// <summary>
    /// A literal address such as "127.0.0.1", for GameConnect.SetUP.
    /// </summary>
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
    [ProtoMember(3, IsRequired = false, Name=@"pid", DataFormat = DataFormat.Default)]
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
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
