/*
 * Reports a seat's loading state and clock to the room. It is repeated until a Room_HandshakeToC
 * arrives with start true, after which frames numbered from 1 follow.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  /// <summary>
  /// Sent over UDP every second until the room starts. index is the 1-based seat.
  /// </summary>
  [Serializable, ProtoContract(Name = @"Room_HandshakeToS")]
  public class Room_HandshakeToS : IExtensible
  {
    private int _kconn;
    private int _index;
    private bool _loaded;
    private float _client_time;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = false, Name=@"kconn", DataFormat = DataFormat.TwosComplement)]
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
    /// <summary>
    /// 1-based like the index of Room_FrameDataToS, so the first seat sends 1. A 0 would be dropped
    /// from the wire and read back as 0.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name=@"index", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int index
    {
      get { return _index; }
      set { _index = value; _hasindex = true; }
    }

    private bool _hasindex = false;
    public bool Hasindex
    {
      get { return _hasindex; }
      set { _hasindex = value; }
    }
    /// <summary>
    /// False is the default and is not written, so a seat still loading sends no loaded field at
    /// all. The room starts only once every human seat reports true.
    /// </summary>
    [ProtoMember(3, IsRequired = false, Name=@"loaded", DataFormat = DataFormat.Default)]
    [DefaultValue(default(bool))]
    public bool loaded
    {
      get { return _loaded; }
      set { _loaded = value; _hasloaded = true; }
    }

    private bool _hasloaded = false;
    public bool Hasloaded
    {
      get { return _hasloaded; }
      set { _hasloaded = value; }
    }
    /// <summary>
    /// FixedSize keeps the float at four bytes on the wire.
    /// </summary>
    [ProtoMember(4, IsRequired = false, Name=@"client_time", DataFormat = DataFormat.FixedSize)]
    [DefaultValue(default(float))]
    public float client_time
    {
      get { return _client_time; }
      set { _client_time = value; _hasclient_time = true; }
    }

    private bool _hasclient_time = false;
    public bool Hasclient_time
    {
      get { return _hasclient_time; }
      set { _hasclient_time = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
