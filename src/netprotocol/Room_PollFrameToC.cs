/*
 * Returns over TCP the frames a Room_PollFrameToS asked for, so a request for 5 to 8 reads back as
 * 8, 7, 6, 5.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace netprotocol
{
  /// <summary>
  /// The frames asked for, the newest first, ending with first_frame_sn.
  /// </summary>
  [Serializable, ProtoContract(Name = @"Room_PollFrameToC")]
  public class Room_PollFrameToC : IExtensible
  {
    /// <summary>
    /// The list is readonly and created here, so deserializing appends to it instead of replacing
    /// it.
    /// </summary>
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
