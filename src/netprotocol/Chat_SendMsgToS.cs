/*
 * A protobuf-net message with the channel number, the text and the sender's pid as fields 1 to 3,
 * all optional. Each setter records in a Has flag that the value was assigned, even when the
 * assigned value equals the default.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  /// <summary>
  /// A chat line for everyone in the channel _conn.
  /// </summary>
  [Serializable, ProtoContract(Name = @"Chat_SendMsgToS")]
  public class Chat_SendMsgToS : IExtensible
  {
    private int __conn;
    private string _msg = string.Empty;
    private string _pid = string.Empty;
    private IExtension extensionObject;
    
    /// <summary>
    /// Encoded as a varint, so small channel numbers stay short: 5, for example, is one byte after
    /// the tag, while any negative number takes ten bytes.
    /// </summary>
    [ProtoMember(1, IsRequired = false, Name=@"_conn", DataFormat = DataFormat.TwosComplement)]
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
    [ProtoMember(2, IsRequired = false, Name=@"msg", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string msg
    {
      get { return _msg; }
      set { _msg = value; _hasmsg = true; }
    }

    private bool _hasmsg = false;
    public bool Hasmsg
    {
      get { return _hasmsg; }
      set { _hasmsg = value; }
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
