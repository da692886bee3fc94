/*
 * Holds a login reply as a protobuf-net message with fields 1 to 5: one int, two optional
 * references and two repeated lists. Each single-value setter also sets a matching Has flag, so
 * callers can tell an assigned value from the initial one even when both are zero or null. Unknown
 * fields read from the wire are kept by the extension object and written out again.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  [Serializable, ProtoContract(Name = @"LoginGateToC")]
  public class LoginGateToC : IExtensible
  {
    private int _kconn;
    private tUser _user = null;
    /// <summary>
    /// The list is readonly and created here, so role is never null. A reader fills it by adding
    /// items, and an empty list writes nothing.
    /// </summary>
    private readonly List<netprotocol.tRole> _role = new List<netprotocol.tRole>();
    private readonly List<int> _skin = new List<int>();
    private tMissionDaily _mission_daily = null;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = false, Name=@"kconn", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int kconn
    {
      get { return _kconn; }
      // Assigning 0 still sets the flag, but protobuf-net leaves out a value equal to its
      // DefaultValue when writing.
      set { _kconn = value; _haskconn = true; }
    }

    private bool _haskconn = false;
    public bool Haskconn
    {
      get { return _haskconn; }
      set { _haskconn = value; }
    }
    [ProtoMember(2, IsRequired = false, Name=@"user", DataFormat = DataFormat.Default)]
    [DefaultValue(null)]
    public tUser user
    {
      get { return _user; }
      set { _user = value; _hasuser = true; }
    }

    private bool _hasuser;
    public bool Hasuser
    {
      get { return _hasuser; }
      set { _hasuser = value; }
    }
    [ProtoMember(3, Name=@"role", DataFormat = DataFormat.Default)]
    public List<netprotocol.tRole> role
    {
      get { return _role; }
    }
      
    /// <summary>
    /// There is no IsPacked setting, so each skin entry is written as its own tagged varint; three
    /// entries cost three tag bytes.
    /// </summary>
    [ProtoMember(4, Name=@"skin", DataFormat = DataFormat.TwosComplement)]
    public List<int> skin
    {
      get { return _skin; }
    }
      
    [ProtoMember(5, IsRequired = false, Name=@"mission_daily", DataFormat = DataFormat.Default)]
    [DefaultValue(null)]
    public tMissionDaily mission_daily
    {
      get { return _mission_daily; }
      set { _mission_daily = value; _hasmission_daily = true; }
    }

    private bool _hasmission_daily;
    public bool Hasmission_daily
    {
      get { return _hasmission_daily; }
      set { _hasmission_daily = value; }
    }
    /// <summary>
    /// This is an explicit interface member, so it can only be reached through an IExtensible
    /// reference. The store is created only when createIfMissing is true.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
