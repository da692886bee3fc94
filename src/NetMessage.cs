/*
 * Builds a lookup table of message descriptors keyed by integer ID, and Init fills it with 25
 * fixed entries numbered 1 to 25. Each descriptor holds a base name, two strings formed by
 * appending "ToS" and "ToC" to that name, and three flags. The table is empty after construction,
 * so Init must run before any lookup by ID can succeed.
 */
using UnityEngine;
using System.Collections.Generic;

public class NetMessage : Singleton<NetMessage>
{
    /// <summary>
    /// This is a value type, so reading an entry from MsgDescDict gives a copy. Changing that
    /// copy's properties does not alter the stored entry; assign the changed node back through the
    /// indexer instead.
    /// </summary>
    public struct MsgNode
    {
        public string Name { get; set; }

        public string ToC { get; set; }

        public string ToS { get; set; }

        /// <summary>
        /// Init sets this equal to the dictionary key it stores the node under; for example, the
        /// "HeartBeat" node has ID 3 and sits at key 3.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// In the entries Init creates, this is true for IDs 1, 4 to 7 and 9 to 17, and false for
        /// 2, 3, 8 and 18 to 25.
        /// </summary>
        public bool NeedResp { get; set; }

        /// <summary>
        /// Every entry Init creates has both this flag and BinaryFormat set to false.
        /// </summary>
        public bool Security { get; set; }

        public bool BinaryFormat { get; set; }
    }

    /// <summary>
    /// The field initializer creates the dictionary with the instance, so it is non-null but empty
    /// until Init runs. Until then, the indexer throws KeyNotFoundException for a missing ID, while
    /// TryGetValue returns false. Because the field is public, other code can also add or replace
    /// entries.
    /// </summary>
    public Dictionary<int, MsgNode> MsgDescDict = new Dictionary<int, MsgNode>();

    public NetMessage(){}

    /// <summary>
    /// Init assigns through the indexer rather than calling Add, so a second call replaces the 25
    /// entries instead of throwing on duplicate keys. Entries that other code stored under
    /// different keys are kept.
    /// </summary>
    public void Init()
    {
        // Each line below follows the same pattern: the key equals the ID property, and ToS and
        // ToC are the Name with its suffix appended.
        MsgDescDict[1] = new MsgNode{Name = "TouchDogHead", ToS = "TouchDogHeadToS", ToC = "TouchDogHeadToC", ID = 1, NeedResp = true, Security = false, BinaryFormat = false};
        MsgDescDict[2] = new MsgNode{Name = "SystemError", ToS = "SystemErrorToS", ToC = "SystemErrorToC", ID = 2, NeedResp = false, Security = false, BinaryFormat = false};
        MsgDescDict[3] = new MsgNode{Name = "HeartBeat", ToS = "HeartBeatToS", ToC = "HeartBeatToC", ID = 3, NeedResp = false, Security = false, BinaryFormat = false};
        MsgDescDict[4] = new MsgNode{Name = "Reconnect", ToS = "ReconnectToS", ToC = "ReconnectToC", ID = 4, NeedResp = true, Security = false, BinaryFormat = false};
        MsgDescDict[5] = new MsgNode{Name = "LoginGate", ToS = "LoginGateToS", ToC = "LoginGateToC", ID = 5, NeedResp = true, Security = false, BinaryFormat = false};
        MsgDescDict[6] = new MsgNode{Name = "SetNickname", ToS = "SetNicknameToS", ToC = "SetNicknameToC", ID = 6, NeedResp = true, Security = false, BinaryFormat = false};
        MsgDescDict[7] = new MsgNode{Name = "MultiGame_Match", ToS = "MultiGame_MatchToS", ToC = "MultiGame_MatchToC", ID = 7, NeedResp = true, Security = false, BinaryFormat = false};
        // Unlike IDs 7 and 9 on either side of it, this entry has NeedResp set to false.
        MsgDescDict[8] = new MsgNode{Name = "MultiGame_GetMatchResult", ToS = "MultiGame_GetMatchResultToS", ToC = "MultiGame_GetMatchResultToC", ID = 8, NeedResp = false, Security = false, BinaryFormat = false};
        MsgDescDict[9] = new MsgNode{Name = "MultiGame_Finish", ToS = "MultiGame_FinishToS", ToC = "MultiGame_FinishToC", ID = 9, NeedResp = true, Security = false, BinaryFormat = false};
        MsgDescDict[10] = new MsgNode{Name = "BuyGoods", ToS = "BuyGoodsToS", ToC = "BuyGoodsToC", ID = 10, NeedResp = true, Security = false, BinaryFormat = false};
        MsgDescDict[11] = new MsgNode{Name = "UpdateMissionDaily", ToS = "UpdateMissionDailyToS", ToC = "UpdateMissionDailyToC", ID = 11, NeedResp = true, Security = false, BinaryFormat = false};
        MsgDescDict[12] = new MsgNode{Name = "GetDailyAward", ToS = "GetDailyAwardToS", ToC = "GetDailyAwardToC", ID = 12, NeedResp = true, Security = false, BinaryFormat = false};
        MsgDescDict[13] = new MsgNode{Name = "RecordBattleData", ToS = "RecordBattleDataToS", ToC = "RecordBattleDataToC", ID = 13, NeedResp = true, Security = false, BinaryFormat = false};
        MsgDescDict[14] = new MsgNode{Name = "GetRankList", ToS = "GetRankListToS", ToC = "GetRankListToC", ID = 14, NeedResp = true, Security = false, BinaryFormat = false};
        MsgDescDict[15] = new MsgNode{Name = "GetSignReward", ToS = "GetSignRewardToS", ToC = "GetSignRewardToC", ID = 15, NeedResp = true, Security = false, BinaryFormat = false};
        MsgDescDict[16] = new MsgNode{Name = "FeedbackMsg", ToS = "FeedbackMsgToS", ToC = "FeedbackMsgToC", ID = 16, NeedResp = true, Security = false, BinaryFormat = false};
        MsgDescDict[17] = new MsgNode{Name = "AllocateChat", ToS = "AllocateChatToS", ToC = "AllocateChatToC", ID = 17, NeedResp = true, Security = false, BinaryFormat = false};
        // From this entry through ID 25, every entry has NeedResp set to false.
        MsgDescDict[18] = new MsgNode{Name = "RemFromChat", ToS = "RemFromChatToS", ToC = "RemFromChatToC", ID = 18, NeedResp = false, Security = false, BinaryFormat = false};
        MsgDescDict[19] = new MsgNode{Name = "Chat_HandShake", ToS = "Chat_HandShakeToS", ToC = "Chat_HandShakeToC", ID = 19, NeedResp = false, Security = false, BinaryFormat = false};
        MsgDescDict[20] = new MsgNode{Name = "Chat_SendMsg", ToS = "Chat_SendMsgToS", ToC = "Chat_SendMsgToC", ID = 20, NeedResp = false, Security = false, BinaryFormat = false};
        MsgDescDict[21] = new MsgNode{Name = "Chat_RecvMsg", ToS = "Chat_RecvMsgToS", ToC = "Chat_RecvMsgToC", ID = 21, NeedResp = false, Security = false, BinaryFormat = false};
        MsgDescDict[22] = new MsgNode{Name = "Room_Handshake", ToS = "Room_HandshakeToS", ToC = "Room_HandshakeToC", ID = 22, NeedResp = false, Security = false, BinaryFormat = false};
        MsgDescDict[23] = new MsgNode{Name = "Room_FrameData", ToS = "Room_FrameDataToS", ToC = "Room_FrameDataToC", ID = 23, NeedResp = false, Security = false, BinaryFormat = false};
        MsgDescDict[24] = new MsgNode{Name = "Room_Finish", ToS = "Room_FinishToS", ToC = "Room_FinishToC", ID = 24, NeedResp = false, Security = false, BinaryFormat = false};
        MsgDescDict[25] = new MsgNode{Name = "Room_PollFrame", ToS = "Room_PollFrameToS", ToC = "Room_PollFrameToC", ID = 25, NeedResp = false, Security = false, BinaryFormat = false};
    }
}
