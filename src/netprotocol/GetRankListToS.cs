using System;
using ProtoBuf;

namespace netprotocol
{
  /// <summary>
  /// Asks for the rank list; it has no fields.
  /// </summary>
  [Serializable, ProtoContract(Name = @"GetRankListToS")]
  public class GetRankListToS : IExtensible
  {
    private IExtension extensionObject;
    
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
