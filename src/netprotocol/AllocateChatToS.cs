using System;
using ProtoBuf;

namespace netprotocol
{
  /// <summary>
  /// Asks the game server for a chat channel; it has no fields.
  /// </summary>
  [Serializable, ProtoContract(Name = @"AllocateChatToS")]
  public class AllocateChatToS : IExtensible
  {
    private IExtension extensionObject;
    
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
