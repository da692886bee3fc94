using System;
using ProtoBuf;

namespace netprotocol
{
  /// <summary>
  /// Answer to feedback once it is kept; it has no fields.
  /// </summary>
  [Serializable, ProtoContract(Name = @"FeedbackMsgToC")]
  public class FeedbackMsgToC : IExtensible
  {
    private IExtension extensionObject;
    
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
