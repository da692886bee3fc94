/*
 * A protobuf-net message carrying the chat channel number, the player's pid and a nickname as
 * fields 1, 2 and 3. Each setter also flips its Has flag to true, while writing a Has property
 * changes only the flag, never the value.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  /// <summary>
  /// Joins the chat channel _conn over UDP; resent every second until answered.
  /// </summary>
  [Serializable, ProtoContract(Name = @"Chat_HandShakeToS")]
  public class Chat_HandShakeToS : IExtensible
  {
    private int __conn;
    /// <summary>
    /// Both strings start empty, so an unassigned pid or nickname reads as "" and, because it
    /// matches DefaultValue(""), is left out of the encoded message.
    /// </summary>
    private string _pid = string.Empty;
    private string _nickname = string.Empty;
    private IExtension extensionObject;
    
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
    [ProtoMember(3, IsRequired = false, Name=@"nickname", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string nickname
    {
      get { return _nickname; }
      set { _nickname = value; _hasnickname = true; }
    }

    private bool _hasnickname = false;
    public bool Hasnickname
    {
      get { return _hasnickname; }
      set { _hasnickname = value; }
    }
    /// <summary>
    /// Returns the stored extension object, creating it only when createIfMissing is true.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
