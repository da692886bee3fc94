/*
 * A protobuf-net message with the line of text as field 1 and its sender's name as field 2. Both
 * are optional strings that start empty, and assigning either also marks its Has flag.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  /// <summary>
  /// A chat line relayed to everyone in the channel, the sender included.
  /// </summary>
  [Serializable, ProtoContract(Name = @"Chat_RecvMsgToC")]
  public class Chat_RecvMsgToC : IExtensible
  {
    private string _msg = string.Empty;
    private string _sender_name = string.Empty;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = false, Name=@"msg", DataFormat = DataFormat.Default)]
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
    [ProtoMember(2, IsRequired = false, Name=@"sender_name", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string sender_name
    {
      get { return _sender_name; }
      set { _sender_name = value; _hassender_name = true; }
    }

    private bool _hassender_name = false;
    public bool Hassender_name
    {
      get { return _hassender_name; }
      set { _hassender_name = value; }
    }
    /// <summary>
    /// Lets protobuf-net keep fields this class does not declare, so they survive being read and
    /// written again.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
