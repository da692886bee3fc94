using System;
using ProtoBuf;

namespace netprotocol
{
  /// <summary>
  /// Answer to the chat handshake; it has no fields.
  /// </summary>
  [Serializable, ProtoContract(Name = @"Chat_HandShakeToC")]
  public class Chat_HandShakeToC : IExtensible
  {
    private IExtension extensionObject;
    
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
