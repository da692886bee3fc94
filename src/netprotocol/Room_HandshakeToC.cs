using System;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  /// <summary>
  /// Answer to the room handshake. start turns true when every human seat has loaded; frames
  /// numbered from 1 follow.
  /// </summary>
  [Serializable, ProtoContract(Name = @"Room_HandshakeToC")]
  public class Room_HandshakeToC : IExtensible
  {
    private bool _start;
    private IExtension extensionObject;
    
    /// <summary>
    /// Required, so false is written explicitly.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name=@"start", DataFormat = DataFormat.Default)]
    [DefaultValue(default(bool))]
    public bool start
    {
      get { return _start; }
      set { _start = value; _hasstart = true; }
    }

    private bool _hasstart = false;
    public bool Hasstart
    {
      get { return _hasstart; }
      set { _hasstart = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
