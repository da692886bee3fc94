using System;
using ProtoBuf;

namespace netprotocol
{
  /// <summary>
  /// Answer to the keep-alive; it has no fields.
  /// </summary>
  [Serializable, ProtoContract(Name = @"HeartBeatToC")]
  public class HeartBeatToC : IExtensible
  {
    private IExtension extensionObject;
    
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
