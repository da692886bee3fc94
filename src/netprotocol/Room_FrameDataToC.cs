using System;
using System.Collections.Generic;
using ProtoBuf;

namespace netprotocol
{
  /// <summary>
  /// Frames sent at the room's fps: the newest first, then the ones before it, down to
  /// frame_redundance older frames.
  /// </summary>
  [Serializable, ProtoContract(Name = @"Room_FrameDataToC")]
  public class Room_FrameDataToC : IExtensible
  {
    private readonly List<netprotocol.tFrame> _frame_list = new List<netprotocol.tFrame>();
    private IExtension extensionObject;
    
    [ProtoMember(1, Name=@"frame_list", DataFormat = DataFormat.Default)]
    public List<netprotocol.tFrame> frame_list
    {
      get { return _frame_list; }
    }
      
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
