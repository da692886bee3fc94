using System;
using ProtoBuf;

namespace netprotocol
{
  /// <summary>
  /// Has no fields: the server sends SystemError, the client never asks for it.
  /// </summary>
  [Serializable, ProtoContract(Name = @"SystemErrorToS")]
  public class SystemErrorToS : IExtensible
  {
    private IExtension extensionObject;
    
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
