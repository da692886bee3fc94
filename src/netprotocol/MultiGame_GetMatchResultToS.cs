/*
 * Declares no fields, so protobuf-net writes it as zero bytes unless unknown fields were kept in
 * its extension object.
 */
using System;
using ProtoBuf;

namespace netprotocol
{
  [Serializable, ProtoContract(Name = @"MultiGame_GetMatchResultToS")]
  public class MultiGame_GetMatchResultToS : IExtensible
  {
    private IExtension extensionObject;
    
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
