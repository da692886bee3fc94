/*
 * Carries two optional ints as protobuf-net fields 1 and 2. Each setter raises a Has flag, and a
 * value of 0 matches DefaultValue and is left off the wire. Unknown fields are kept through the
 * extension object.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  [Serializable, ProtoContract(Name = @"MultiGame_MatchToS")]
  public class MultiGame_MatchToS : IExtensible
  {
    private int _tid;
    private int _skin;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = false, Name=@"tid", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int tid
    {
      get { return _tid; }
      set { _tid = value; _hastid = true; }
    }

    private bool _hastid = false;
    public bool Hastid
    {
      get { return _hastid; }
      set { _hastid = value; }
    }
    /// <summary>
    /// Here skin is a single int written as a varint with tag byte (2 &lt;&lt; 3) | 0, which is 16.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name=@"skin", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int skin
    {
      get { return _skin; }
      set { _skin = value; _hasskin = true; }
    }

    private bool _hasskin = false;
    public bool Hasskin
    {
      get { return _hasskin; }
      set { _hasskin = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
