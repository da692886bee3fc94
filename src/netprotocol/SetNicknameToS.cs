/*
 * Requests a nickname for the account through one optional string field.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  /// <summary>
  /// Sets the account's nickname; a new account has none.
  /// </summary>
  [Serializable, ProtoContract(Name = @"SetNicknameToS")]
  public class SetNicknameToS : IExtensible
  {
    private string _nickname = string.Empty;
    private IExtension extensionObject;
    
    /// <summary>
    /// A non-empty nickname is what makes AccountBook.RankList include the account. Accounts start
    /// with an empty one and are skipped for as long as it stays empty.
    /// </summary>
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
