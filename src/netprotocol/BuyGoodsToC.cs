using System;
using ProtoBuf;

namespace netprotocol
{
  /// <summary>
  /// Has no fields yet: the server only acknowledges the request.
  /// </summary>
  [Serializable, ProtoContract(Name = @"BuyGoodsToC")]
  public class BuyGoodsToC : IExtensible
  {
    private IExtension extensionObject;
    
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
