/*
 * Echoes back the nickname the server stored, as one optional string whose setter marks it
 * present.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  /// <summary>
  /// The nickname the server kept, which the client then shows.
  /// </summary>
  [Serializable, ProtoContract(Name = @"SetNicknameToC")]
  public class SetNicknameToC : IExtensible
  {
    /// <summary>
    /// Starts empty rather than null, so reading nickname on a message whose field was absent
    /// yields an empty string. An empty name is also not written.
    /// </summary>
    private string _nickname = string.Empty;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = false, Name=@"nickname", DataFormat = DataFormat.Default)]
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
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
