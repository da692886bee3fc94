/*
 * Numeric message identifiers for the network protocol, marked with protobuf-net attributes so
 * each member is written as its Value number under its Name. Every attribute Value matches the
 * member's own constant, numbered 1 to 25 without gaps, with names grouped by prefix into match,
 * chat and room sets.
 */
namespace netprotocol
{
  /// <summary>
  /// The contract Name gives the schema-level name, which here equals the C# identifier.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"MessageId")]
  public enum MessageId
  {
    
    /// <summary>
    /// Numbering starts at one, so a default-valued MessageId of zero matches no member.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"TouchDogHead", Value=1)]
    TouchDogHead = 1,
    
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"SystemError", Value=2)]
    SystemError = 2,
    
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"HeartBeat", Value=3)]
    HeartBeat = 3,
    
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Reconnect", Value=4)]
    Reconnect = 4,
    
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"LoginGate", Value=5)]
    LoginGate = 5,
    
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"SetNickname", Value=6)]
    SetNickname = 6,
    
    /// <summary>
    /// Values 7 to 9 carry the MultiGame_ prefix; Chat_ uses 19 to 21 and Room_ 22 to 25.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"MultiGame_Match", Value=7)]
    MultiGame_Match = 7,
    
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"MultiGame_GetMatchResult", Value=8)]
    MultiGame_GetMatchResult = 8,
    
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"MultiGame_Finish", Value=9)]
    MultiGame_Finish = 9,
    
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"BuyGoods", Value=10)]
    BuyGoods = 10,
    
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"UpdateMissionDaily", Value=11)]
    UpdateMissionDaily = 11,
    
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"GetDailyAward", Value=12)]
    GetDailyAward = 12,
    
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"RecordBattleData", Value=13)]
    RecordBattleData = 13,
    
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"GetRankList", Value=14)]
    GetRankList = 14,
    
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"GetSignReward", Value=15)]
    GetSignReward = 15,
    
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"FeedbackMsg", Value=16)]
    FeedbackMsg = 16,
    
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"AllocateChat", Value=17)]
    AllocateChat = 17,
    
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"RemFromChat", Value=18)]
    RemFromChat = 18,
    
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Chat_HandShake", Value=19)]
    Chat_HandShake = 19,
    
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Chat_SendMsg", Value=20)]
    Chat_SendMsg = 20,
    
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Chat_RecvMsg", Value=21)]
    Chat_RecvMsg = 21,
    
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Room_Handshake", Value=22)]
    Room_Handshake = 22,
    
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Room_FrameData", Value=23)]
    Room_FrameData = 23,
    
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Room_Finish", Value=24)]
    Room_Finish = 24,
    
    /// <summary>
    /// Highest value is 25; a new member needs an unused number set identically in both the
    /// constant and the attribute Value, since peers match messages by number.
    /// </summary>
    [global::ProtoBuf.ProtoEnumAttribute(Name=@"Room_PollFrame", Value=25)]
    Room_PollFrame = 25
  }
  
}
