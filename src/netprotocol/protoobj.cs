/*
 * Declares the protobuf-net message contracts used on the wire: a rank entry, a role entry, a
 * periodic sign-in record, a user profile that nests the sign-in record, and a request/reply pair
 * for daily mission progress. Each optional member pairs a backing field with a bool "Has" flag;
 * the public setter stores the value and raises the flag, while the separate Has property can
 * lower it again without touching the value. Wire identity comes only from the ProtoMember
 * numbers, so properties can be renamed freely, but renumbering or retyping a member breaks
 * messages exchanged with the other side. Every class also keeps an extension object so fields it
 * does not declare are carried through a read and rewrite.
 */
namespace netprotocol
{
	#region Messages
	/// <summary>
	/// Rank entry with six optional members numbered 1 to 6; its pid is an int, unlike the string
	/// pid in tUser, so the two types cannot share an id value without conversion.
	/// </summary>
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name=@"tRank")]
	public class tRank : global::ProtoBuf.IExtensible
	{
		public tRank() {}
		
		/// <summary>
		/// Each value starts at its default with its flag false, so a fresh instance reports every
		/// member as unset.
		/// </summary>
		private int _pid = default(int);
		private bool _haspid = false;
		private int _total_match_count = default(int);
		private bool _hastotal_match_count = false;
		private int _won_match_count = default(int);
		private bool _haswon_match_count = false;
		private int _lv = default(int);
		private bool _haslv = false;
		private int _exp = default(int);
		private bool _hasexp = false;
		private string _nickname = "";
		private bool _hasnickname = false;
		/// <summary>
		/// Created lazily by protobuf-net when unknown fields arrive or when GetExtensionObject is
		/// called with createIfMissing true; it stays null otherwise.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		
		/// <summary>
		/// TwosComplement writes the int as a plain varint after tag byte 0x08 (field 1, wire type
		/// 0); for example pid = 300 becomes 08 AC 02. A negative value always takes ten varint
		/// bytes, and because DefaultValue is 0, protobuf-net omits the field entirely when pid is
		/// 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int pid
		{
			get { return _pid; }
			// The flag is raised on every assignment, including assigning 0, so Haspid separates
			// "set to zero" from "never set" even though both read back as 0.
			set { _pid = value; _haspid = true; }
		}
		/// <summary>
		/// Writing false here only clears the flag; pid keeps its value, and any later assignment
		/// to pid raises the flag again, so clear the flag after the last assignment, not before.
		/// </summary>
		public bool Haspid
		{
			get { return _haspid; }
			set { _haspid = value; }
		}
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"total_match_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int total_match_count
		{
			get { return _total_match_count; }
			set { _total_match_count = value; _hastotal_match_count = true; }
		}
		public bool Hastotal_match_count
		{
			get { return _hastotal_match_count; }
			set { _hastotal_match_count = value; }
		}
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"won_match_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int won_match_count
		{
			get { return _won_match_count; }
			set { _won_match_count = value; _haswon_match_count = true; }
		}
		public bool Haswon_match_count
		{
			get { return _haswon_match_count; }
			set { _haswon_match_count = value; }
		}
		
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int lv
		{
			get { return _lv; }
			set { _lv = value; _haslv = true; }
		}
		public bool Haslv
		{
			get { return _haslv; }
			set { _haslv = value; }
		}
		
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int exp
		{
			get { return _exp; }
			set { _exp = value; _hasexp = true; }
		}
		public bool Hasexp
		{
			get { return _hasexp; }
			set { _hasexp = value; }
		}
		
		/// <summary>
		/// Strings use wire type 2, so this field's tag byte is 0x32 (6 &lt;&lt; 3 | 2), followed
		/// by a length and the UTF-8 bytes; with DefaultValue "" an empty nickname is not written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"nickname", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string nickname
		{
			get { return _nickname; }
			set { _nickname = value; _hasnickname = true; }
		}
		public bool Hasnickname
		{
			get { return _hasnickname; }
			set { _hasnickname = value; }
		}
		/// <summary>
		/// Implemented explicitly so the extension store is reachable only through the IExtensible
		/// interface; passing false returns the existing store or null without allocating.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Role entry with four optional ints numbered 1 to 4, following the same value-plus-flag
	/// pattern as tRank.
	/// </summary>
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name=@"tRole")]
	public class tRole : global::ProtoBuf.IExtensible
	{
		public tRole() {}
		
		private int _tid = default(int);
		private bool _hastid = false;
		private int _lv = default(int);
		private bool _haslv = false;
		private int _exp = default(int);
		private bool _hasexp = false;
		private int _skin = default(int);
		private bool _hasskin = false;
		private global::ProtoBuf.IExtension extensionObject;
		
		/// <summary>
		/// Field 1 as a varint; tid = 5 encodes as 08 05, and tid = 0 is skipped because it matches
		/// DefaultValue.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"tid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int tid
		{
			get { return _tid; }
			set { _tid = value; _hastid = true; }
		}
		public bool Hastid
		{
			get { return _hastid; }
			set { _hastid = value; }
		}
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int lv
		{
			get { return _lv; }
			set { _lv = value; _haslv = true; }
		}
		public bool Haslv
		{
			get { return _haslv; }
			set { _haslv = value; }
		}
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int exp
		{
			get { return _exp; }
			set { _exp = value; _hasexp = true; }
		}
		public bool Hasexp
		{
			get { return _hasexp; }
			set { _hasexp = value; }
		}
		
		/// <summary>
		/// Field 4 as a varint has tag byte 0x20 (4 &lt;&lt; 3 | 0).
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"skin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int skin
		{
			get { return _skin; }
			set { _skin = value; _hasskin = true; }
		}
		public bool Hasskin
		{
			get { return _hasskin; }
			set { _hasskin = value; }
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Sign-in record carried inside tUser as member 13; it holds three ints and one string.
	/// </summary>
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name=@"tSign")]
	public class tSign : global::ProtoBuf.IExtensible
	{
		public tSign() {}

		private int _next_update_time_day = default(int);
		private bool _hasnext_update_time_day = false;
		private int _update_end_time_week = default(int);
		private bool _hasupdate_end_time_week = false;
		private int _progress = default(int);
		private bool _hasprogress = false;
		/// <summary>
		/// Declared as a string rather than a bool, so a caller must agree with the sender on its
		/// text form; an empty string is the default and is not written.
		/// </summary>
		private string _is_sign = "";
		private bool _hasis_sign = false;
		private global::ProtoBuf.IExtension extensionObject;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"next_update_time_day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int next_update_time_day
		{
			get { return _next_update_time_day; }
			set { _next_update_time_day = value; _hasnext_update_time_day = true; }
		}
		public bool Hasnext_update_time_day
		{
			get { return _hasnext_update_time_day; }
			set { _hasnext_update_time_day = value; }
		}
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"update_end_time_week", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int update_end_time_week
		{
			get { return _update_end_time_week; }
			set { _update_end_time_week = value; _hasupdate_end_time_week = true; }
		}
		public bool Hasupdate_end_time_week
		{
			get { return _hasupdate_end_time_week; }
			set { _hasupdate_end_time_week = value; }
		}
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int progress
		{
			get { return _progress; }
			set { _progress = value; _hasprogress = true; }
		}
		public bool Hasprogress
		{
			get { return _hasprogress; }
			set { _hasprogress = value; }
		}
		
		/// <summary>
		/// Tag byte 0x22 (4 &lt;&lt; 3 | 2) precedes the length-prefixed text.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"is_sign", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string is_sign
		{
			get { return _is_sign; }
			set { _is_sign = value; _hasis_sign = true; }
		}
		public bool Hasis_sign
		{
			get { return _hasis_sign; }
			set { _hasis_sign = value; }
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Full user profile: four strings, eight ints, one nested tSign and a trailing int, numbered 1
	/// to 14 in declaration order.
	/// </summary>
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name=@"tUser")]
	public class tUser : global::ProtoBuf.IExtensible
	{
		public tUser() {}
		
		/// <summary>
		/// Here pid is text, whereas tRank.pid is an int; code that copies between the two types
		/// has to convert explicitly.
		/// </summary>
		private string _pid = "";
		private bool _haspid = false;
		private string _short_id = "";
		private bool _hasshort_id = false;
		private string _username = "";
		private bool _hasusername = false;
		private string _nickname = "";
		private bool _hasnickname = false;
		private int _money = default(int);
		private bool _hasmoney = false;
		private int _rmb = default(int);
		private bool _hasrmb = false;
		private int _lv = default(int);
		private bool _haslv = false;
		private int _exp = default(int);
		private bool _hasexp = false;
		private int _total_match_count = default(int);
		private bool _hastotal_match_count = false;
		private int _won_match_count = default(int);
		private bool _haswon_match_count = false;
		private int _rank_match_count = default(int);
		private bool _hasrank_match_count = false;
		private int _won_rank_match_count = default(int);
		private bool _haswon_rank_match_count = false;
		/// <summary>
		/// The nested record starts null, so callers must check for null or Hassign before reading
		/// sign.progress or other members.
		/// </summary>
		private tSign _sign = null;
		private bool _hassign = false;
		private int _rank_info = default(int);
		private bool _hasrank_info = false;
		private global::ProtoBuf.IExtension extensionObject;
		
		/// <summary>
		/// Field 1 with wire type 2 gives tag byte 0x0A, so pid = "ab" encodes as 0A 02 61 62.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string pid
		{
			get { return _pid; }
			set { _pid = value; _haspid = true; }
		}
		public bool Haspid
		{
			get { return _haspid; }
			set { _haspid = value; }
		}
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"short_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string short_id
		{
			get { return _short_id; }
			set { _short_id = value; _hasshort_id = true; }
		}
		public bool Hasshort_id
		{
			get { return _hasshort_id; }
			set { _hasshort_id = value; }
		}
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"username", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string username
		{
			get { return _username; }
			set { _username = value; _hasusername = true; }
		}
		public bool Hasusername
		{
			get { return _hasusername; }
			set { _hasusername = value; }
		}
		
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"nickname", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string nickname
		{
			get { return _nickname; }
			set { _nickname = value; _hasnickname = true; }
		}
		public bool Hasnickname
		{
			get { return _hasnickname; }
			set { _hasnickname = value; }
		}
		
		/// <summary>
		/// A negative money value is still valid here but costs ten bytes on the wire because
		/// TwosComplement does not zigzag-encode.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int money
		{
			get { return _money; }
			set { _money = value; _hasmoney = true; }
		}
		public bool Hasmoney
		{
			get { return _hasmoney; }
			set { _hasmoney = value; }
		}

		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"rmb", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int rmb
		{
			get { return _rmb; }
			set { _rmb = value; _hasrmb = true; }
		}
		public bool Hasrmb
		{
			get { return _hasrmb; }
			set { _hasrmb = value; }
		}

		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int lv
		{
			get { return _lv; }
			set { _lv = value; _haslv = true; }
		}
		public bool Haslv
		{
			get { return _haslv; }
			set { _haslv = value; }
		}

		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int exp
		{
			get { return _exp; }
			set { _exp = value; _hasexp = true; }
		}
		public bool Hasexp
		{
			get { return _hasexp; }
			set { _hasexp = value; }
		}

		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"total_match_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int total_match_count
		{
			get { return _total_match_count; }
			set { _total_match_count = value; _hastotal_match_count = true; }
		}
		public bool Hastotal_match_count
		{
			get { return _hastotal_match_count; }
			set { _hastotal_match_count = value; }
		}
		
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"won_match_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int won_match_count
		{
			get { return _won_match_count; }
			set { _won_match_count = value; _haswon_match_count = true; }
		}
		public bool Haswon_match_count
		{
			get { return _haswon_match_count; }
			set { _haswon_match_count = value; }
		}
		
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"rank_match_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int rank_match_count
		{
			get { return _rank_match_count; }
			set { _rank_match_count = value; _hasrank_match_count = true; }
		}
		public bool Hasrank_match_count
		{
			get { return _hasrank_match_count; }
			set { _hasrank_match_count = value; }
		}
		
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"won_rank_match_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int won_rank_match_count
		{
			get { return _won_rank_match_count; }
			set { _won_rank_match_count = value; _haswon_rank_match_count = true; }
		}
		public bool Haswon_rank_match_count
		{
			get { return _haswon_rank_match_count; }
			set { _haswon_rank_match_count = value; }
		}

		/// <summary>
		/// The nested tSign is written as a length-delimited sub-message with tag byte 0x6A (13
		/// &lt;&lt; 3 | 2); its own members follow inside that length.
		/// </summary>
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"sign", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public tSign sign
		{
			get { return _sign; }
			// Assigning null still raises Hassign, so a true Hassign does not guarantee a non-null
			// sign.
			set { _sign = value; _hassign = true; }
		}
		public bool Hassign
		{
			get { return _hassign; }
			set { _hassign = value; }
		}
		
		/// <summary>
		/// Field 14 has tag byte 0x70 (14 &lt;&lt; 3 | 0); numbers 1 to 15 fit in a one-byte tag,
		/// so a member numbered 16 or higher would need a two-byte tag.
		/// </summary>
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"rank_info", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int rank_info
		{
			get { return _rank_info; }
			set { _rank_info = value; _hasrank_info = true; }
		}
		public bool Hasrank_info
		{
			get { return _hasrank_info; }
			set { _hasrank_info = value; }
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Two-int message with fields 1 and 2; with both left at 0 it serializes to zero bytes, the
	/// same as an instance where neither was set.
	/// </summary>
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name=@"UpdateMissionDailyToS")]
	public class UpdateMissionDailyToS : global::ProtoBuf.IExtensible
	{
		public UpdateMissionDailyToS() {}
		
		private int _id = default(int);
		private bool _hasid = false;
		private int _progress = default(int);
		private bool _hasprogress = false;
		private global::ProtoBuf.IExtension extensionObject;
		
		/// <summary>
		/// id = 3 with progress = 10 encodes as 08 03 10 0A, each value following its own one-byte
		/// tag.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int id
		{
			get { return _id; }
			set { _id = value; _hasid = true; }
		}
		public bool Hasid
		{
			get { return _hasid; }
			set { _hasid = value; }
		}
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int progress
		{
			get { return _progress; }
			set { _progress = value; _hasprogress = true; }
		}
		public bool Hasprogress
		{
			get { return _hasprogress; }
			set { _hasprogress = value; }
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Declares no fields, so an instance serializes to an empty payload and every incoming field
	/// is kept only in the extension object.
	/// </summary>
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name=@"UpdateMissionDailyToC")]
	public class UpdateMissionDailyToC : global::ProtoBuf.IExtensible
	{
		public UpdateMissionDailyToC() {}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// This is the only way to reach data in a received reply of this type, since any fields
		/// the sender adds are held here rather than in typed properties.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	#endregion
}
