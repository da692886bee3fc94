using System;
using ProtoBuf;

namespace netprotocol
{
  /// <summary>
  /// Answer to the sender once the line is relayed; it has no fields.
  /// </summary>
  [Serializable, ProtoContract(Name = @"Chat_SendMsgToC")]
  public class Chat_SendMsgToC : IExtensible
  {
    private IExtension extensionObject;
    
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
