/*
 * Carries a matchmaking reply as a protobuf-net message with fields 1 to 15: an int status, an ip
 * string, two port ints, fourteen-odd further ints and a repeated group of players. Each
 * single-value property pairs with a Has flag that its setter turns on, so a receiver can tell a
 * sent zero from an absent one only through that flag. Protobuf-net omits a member equal to its
 * DefaultValue when writing, so an int of 0 or an ip of "" never appears in the bytes. The group
 * list is created once and only filled, never replaced. Unknown fields are preserved through the
 * extension object for round trips.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace netprotocol
{
  [Serializable, ProtoContract(Name = @"MultiGame_GetMatchResultToC")]
  public class MultiGame_GetMatchResultToC : IExtensible
  {
    private int _status;
    /// <summary>
    /// The ip flag is declared with the backing fields rather than next to its property. It is
    /// still a plain bool that starts false.
    /// </summary>
    private bool _hasip;
    /// <summary>
    /// This starts as "" to match DefaultValue(""), so reading ip on a fresh or empty message gives
    /// an empty string, not null.
    /// </summary>
    private string _ip = string.Empty;
    private int _tcp_port;
    private int _udp_port;
    private int _kconn;
    private int _fps;
    /// <summary>
    /// This is readonly and never null. Deserializing appends tPlayer items to it, and an empty
    /// list adds no bytes.
    /// </summary>
    private readonly List<netprotocol.tPlayer> _group = new List<netprotocol.tPlayer>();
    private int _countdown;
    private int _frame_redundance;
    private int _winner_money;
    private int _loser_money;
    private int _mvp_money;
    private int _winner_exp;
    private int _loser_exp;
    private int _room_id;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = false, Name=@"status", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int status
    {
      get { return _status; }
      set { _status = value; _hasstatus = true; }
    }

    private bool _hasstatus = false;
    public bool Hasstatus
    {
      get { return _hasstatus; }
      set { _hasstatus = value; }
    }

    [ProtoMember(2, IsRequired = false, Name=@"ip", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string ip
    {
      get { return _ip; }
      // Setting ip to "" marks Hasip true, yet nothing is written because "" equals the default.
      set { _ip = value; _hasip = true; }
    }

    public bool Hasip
    {
      get { return _hasip; }
      set { _hasip = value; }
    }
    /// <summary>
    /// Ports are signed ints written as varints. For example, 8080 is below 16384 and takes two
    /// bytes, while 65535 takes three.
    /// </summary>
    [ProtoMember(3, IsRequired = false, Name=@"tcp_port", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int tcp_port
    {
      get { return _tcp_port; }
      set { _tcp_port = value; _hastcp_port = true; }
    }

    private bool _hastcp_port = false;
    public bool Hastcp_port
    {
      get { return _hastcp_port; }
      set { _hastcp_port = value; }
    }
    [ProtoMember(4, IsRequired = false, Name=@"udp_port", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int udp_port
    {
      get { return _udp_port; }
      set { _udp_port = value; _hasudp_port = true; }
    }

    private bool _hasudp_port = false;
    public bool Hasudp_port
    {
      get { return _hasudp_port; }
      set { _hasudp_port = value; }
    }
    [ProtoMember(5, IsRequired = false, Name=@"kconn", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int kconn
    {
      get { return _kconn; }
      set { _kconn = value; _haskconn = true; }
    }

    private bool _haskconn = false;
    public bool Haskconn
    {
      get { return _haskconn; }
      set { _haskconn = value; }
    }
    [ProtoMember(6, IsRequired = false, Name=@"fps", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int fps
    {
      get { return _fps; }
      set { _fps = value; _hasfps = true; }
    }

    private bool _hasfps = false;
    public bool Hasfps
    {
      get { return _hasfps; }
      set { _hasfps = value; }
    }
    /// <summary>
    /// group has no setter, so callers change it with Add or Clear. The same list instance lives as
    /// long as the message.
    /// </summary>
    [ProtoMember(7, Name=@"group", DataFormat = DataFormat.Default)]
    public List<netprotocol.tPlayer> group
    {
      get { return _group; }
    }
      
    [ProtoMember(8, IsRequired = false, Name=@"countdown", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int countdown
    {
      get { return _countdown; }
      set { _countdown = value; _hascountdown = true; }
    }

    private bool _hascountdown = false;
    public bool Hascountdown
    {
      get { return _hascountdown; }
      set { _hascountdown = value; }
    }
    [ProtoMember(9, IsRequired = false, Name=@"frame_redundance", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int frame_redundance
    {
      get { return _frame_redundance; }
      set { _frame_redundance = value; _hasframe_redundance = true; }
    }

    private bool _hasframe_redundance = false;
    public bool Hasframe_redundance
    {
      get { return _hasframe_redundance; }
      set { _hasframe_redundance = value; }
    }
    /// <summary>
    /// Each money and exp value is an independent optional int. A value of 0 is indistinguishable
    /// from absent on the wire unless the Has flag is consulted on the sending side.
    /// </summary>
    [ProtoMember(10, IsRequired = false, Name=@"winner_money", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int winner_money
    {
      get { return _winner_money; }
      set { _winner_money = value; _haswinner_money = true; }
    }

    private bool _haswinner_money = false;
    public bool Haswinner_money
    {
      get { return _haswinner_money; }
      set { _haswinner_money = value; }
    }
    [ProtoMember(11, IsRequired = false, Name=@"loser_money", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int loser_money
    {
      get { return _loser_money; }
      set { _loser_money = value; _hasloser_money = true; }
    }

    private bool _hasloser_money = false;
    public bool Hasloser_money
    {
      get { return _hasloser_money; }
      set { _hasloser_money = value; }
    }
    [ProtoMember(12, IsRequired = false, Name=@"mvp_money", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int mvp_money
    {
      get { return _mvp_money; }
      set { _mvp_money = value; _hasmvp_money = true; }
    }

    private bool _hasmvp_money = false;
    public bool Hasmvp_money
    {
      get { return _hasmvp_money; }
      set { _hasmvp_money = value; }
    }
    [ProtoMember(13, IsRequired = false, Name=@"winner_exp", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int winner_exp
    {
      get { return _winner_exp; }
      set { _winner_exp = value; _haswinner_exp = true; }
    }

    private bool _haswinner_exp = false;
    public bool Haswinner_exp
    {
      get { return _haswinner_exp; }
      set { _haswinner_exp = value; }
    }
    [ProtoMember(14, IsRequired = false, Name=@"loser_exp", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int loser_exp
    {
      get { return _loser_exp; }
      set { _loser_exp = value; _hasloser_exp = true; }
    }

    private bool _hasloser_exp = false;
    public bool Hasloser_exp
    {
      get { return _hasloser_exp; }
      set { _hasloser_exp = value; }
    }
    /// <summary>
    /// Field 15 is the highest number whose tag fits in one byte: (15 &lt;&lt; 3) | 0 is 120. Field
    /// 16 would give 128 and need two bytes.
    /// </summary>
    [ProtoMember(15, IsRequired = false, Name=@"room_id", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int room_id
    {
      get { return _room_id; }
      set { _room_id = value; _hasroom_id = true; }
    }

    private bool _hasroom_id = false;
    public bool Hasroom_id
    {
      get { return _hasroom_id; }
      set { _hasroom_id = value; }
    }
    /// <summary>
    /// This is reachable only through an IExtensible reference. The store is created lazily, only
    /// when createIfMissing is true.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
