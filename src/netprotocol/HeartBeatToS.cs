using System;
using ProtoBuf;

namespace netprotocol
{
  /// <summary>
  /// Keep-alive sent by the persistent connection every 20 seconds; it has no fields.
  /// </summary>
  [Serializable, ProtoContract(Name = @"HeartBeatToS")]
  public class HeartBeatToS : IExtensible
  {
    private IExtension extensionObject;
    
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
