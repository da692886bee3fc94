using System;
using ProtoBuf;

namespace netprotocol
{
  /// <summary>
  /// Has no fields yet: nothing in the client sends it.
  /// </summary>
  [Serializable, ProtoContract(Name = @"BuyGoodsToS")]
  public class BuyGoodsToS : IExtensible
  {
    private IExtension extensionObject;
    
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
