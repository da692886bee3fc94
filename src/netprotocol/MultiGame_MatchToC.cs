/*
 * Has no declared fields and encodes as an empty message. Only extension data, if any, is carried.
 */
using System;
using ProtoBuf;

namespace netprotocol
{
  [Serializable, ProtoContract(Name = @"MultiGame_MatchToC")]
  public class MultiGame_MatchToC : IExtensible
  {
    private IExtension extensionObject;
    
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
