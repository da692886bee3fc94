using System;
using ProtoBuf;

namespace netprotocol
{
  /// <summary>
  /// Answer to Room_Finish; it has no fields.
  /// </summary>
  [Serializable, ProtoContract(Name = @"Room_FinishToC")]
  public class Room_FinishToC : IExtensible
  {
    private IExtension extensionObject;
    
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
