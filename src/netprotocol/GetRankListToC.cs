/*
 * A protobuf-net message whose only field is a repeated tRank list as field 1; an empty list
 * writes nothing.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace netprotocol
{
  /// <summary>
  /// The rank list, best first.
  /// </summary>
  [Serializable, ProtoContract(Name = @"GetRankListToC")]
  public class GetRankListToC : IExtensible
  {
    private readonly List<netprotocol.tRank> _rank_list = new List<netprotocol.tRank>();
    private IExtension extensionObject;
    
    /// <summary>
    /// There is no setter, so reading adds entries to the list created with the object.
    /// </summary>
    [ProtoMember(1, Name=@"rank_list", DataFormat = DataFormat.Default)]
    public List<netprotocol.tRank> rank_list
    {
      get { return _rank_list; }
    }
      
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
