/*
 * A protobuf-net message with an optional title as field 1 and a body as field 2. Each setter also
 * marks its Has flag, and unknown fields are kept in the extension object.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  /// <summary>
  /// A player's feedback.
  /// </summary>
  [Serializable, ProtoContract(Name = @"FeedbackMsgToS")]
  public class FeedbackMsgToS : IExtensible
  {
    /// <summary>
    /// Both start empty, so a title or content that is never assigned reads as "" and, being equal
    /// to DefaultValue, is not written.
    /// </summary>
    private string _title = string.Empty;
    private string _content = string.Empty;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = false, Name=@"title", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string title
    {
      get { return _title; }
      set { _title = value; _hastitle = true; }
    }

    private bool _hastitle = false;
    public bool Hastitle
    {
      get { return _hastitle; }
      set { _hastitle = value; }
    }
    [ProtoMember(2, IsRequired = false, Name=@"content", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string content
    {
      get { return _content; }
      set { _content = value; _hascontent = true; }
    }

    private bool _hascontent = false;
    public bool Hascontent
    {
      get { return _hascontent; }
      set { _hascontent = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
