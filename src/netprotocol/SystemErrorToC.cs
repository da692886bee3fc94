using System;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  /// <summary>
  /// Sent by the server, unasked, when it refuses a request (for example one that needs a login on a
  /// connection that has none). It does not answer the refused request, which stays queued.
  /// </summary>
  [Serializable, ProtoContract(Name = @"SystemErrorToC")]
  public class SystemErrorToC : IExtensible
  {
    private int _code;
    private string _msg = string.Empty;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int code
    {
      get { return _code; }
      set { _code = value; _hascode = true; }
    }

    private bool _hascode = false;
    public bool Hascode
    {
      get { return _hascode; }
      set { _hascode = value; }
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
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
