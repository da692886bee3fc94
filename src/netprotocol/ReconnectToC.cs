/*
 * Carries a single bool as required protobuf-net field 1, with a Has flag set by its setter and an
 * extension object for unknown fields.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  [Serializable, ProtoContract(Name = @"ReconnectToC")]
  public class ReconnectToC : IExtensible
  {
    private bool _ok;
    private IExtension extensionObject;
    
    /// <summary>
    /// IsRequired true makes protobuf-net write ok even when it is false, so false always costs two
    /// bytes: the tag and the 0.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name=@"ok", DataFormat = DataFormat.Default)]
    [DefaultValue(default(bool))]
    public bool ok
    {
      get { return _ok; }
      set { _ok = value; _hasok = true; }
    }

    private bool _hasok;
    public bool Hasok
    {
      get { return _hasok; }
      set { _hasok = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
