/*
 * Server replies reach the game through these port classes: each marked callback casts the untyped
 * message to its generated type and passes it, or one field of it, to the core that owns that
 * feature. Several callbacks have empty bodies and do nothing with their message.
 */
using UnityEngine;
using netprotocol;

/// <summary>
/// A handler of server messages: each public [NetBack] Callback_&lt;Name&gt;ToC(object) method
/// receives the message of that name.
/// </summary>
public interface IPort
{
}

public class HeartBeatPort : IPort
{
    [NetBack]
    public void Callback_HeartBeatToC(object data)
    {
    }
}

public class LoginGatePort : IPort
{
    [NetBack]
    public void Callback_LoginGateToC(object data)
    {
        // A cast to the wrong type throws InvalidCastException, so each message name and its
        // payload type must match.
        LoginCore.Instance.OnLoginCallBack((LoginGateToC)data);
    }
}

public class ReconnectPort : IPort
{
    [NetBack]
    public void Callback_ReconnectToC(object data)
    {
        // ReconnetCore closes the reconnect tip only when the reply's ok is true.
        Singleton<ReconnetCore>.Instance.OnReconnect((ReconnectToC)data);
    }
}

public class SystemErrorPort : IPort
{
    [NetBack]
    public void Callback_SystemErrorToC(object data)
    {
        SystemErrorToC error = (SystemErrorToC)data;
        // The error is only logged, and no panel or prompt is shown.
        Debug.LogErrorFormat("SystemError {0}: {1}", error.code, error.msg);
    }
}

public class TouchDogHeadPort : IPort
{
    [NetBack]
    public void Callback_TouchDogHeadToC(object data)
    {
        TouchdogCore.Instance.OnTouchdogCallBack((TouchDogHeadToC)data);
    }
}

public class MultiGame_GetMatchResultPort : IPort
{
    [NetBack]
    public void Callback_MultiGame_GetMatchResultToC(object data)
    {
        RoomMatchCore.Instance.OnMatchResultFormServer((MultiGame_GetMatchResultToC)data);
    }
}

public class MultiGame_MatchPort : IPort
{
    [NetBack]
    public void Callback_MultiGame_MatchToC(object data)
    {
        // The reply's content is unused; it only tells RoomMatchCore to schedule a request for the
        // result.
        RoomMatchCore.Instance.ScheduleGetMatchResult();
    }
}

public class Room_HandshakePort : IPort
{
    [NetBack]
    public void Callback_Room_HandshakeToC(object data)
    {
        // RoomCore is told before GameCore, and both get the same start flag from the handshake.
        bool start = ((Room_HandshakeToC)data).start;
        RoomCore.Instance.OnStartGame(start);
        GameCore.Instance.OnStartGame(start);
    }
}

public class Room_FrameDataPort : IPort
{
    [NetBack]
    public void Callback_Room_FrameDataToC(object data)
    {
        // Frame data and polled frames go to separate RoomCore handlers.
        RoomCore.Instance.OnRoomFrameData((Room_FrameDataToC)data);
    }
}

public class Room_PollFramePort : IPort
{
    [NetBack]
    public void Callback_Room_PollFrameToC(object data)
    {
        RoomCore.Instance.OnRoomPollFrame((Room_PollFrameToC)data);
    }
}

public class SetNicknamePort : IPort
{
    [NetBack]
    public void Callback_SetNicknameToC(object data)
    {
        // Only the nickname field is passed on.
        LoginCore.Instance.OnSetNicknameCallBack(((SetNicknameToC)data).nickname);
    }
}

public class BuyGoodsPort : IPort
{
    [NetBack]
    public void Callback_BuyGoodsToC(object data)
    {
    }
}

public class MultiGame_FinishPort : IPort
{
    [NetBack]
    public void Callback_MultiGame_FinishToC(object data)
    {
    }
}

public class GetDailyAwardPort : IPort
{
    /// <summary>
    /// The award is credited only when the server grants it.
    /// </summary>
    [NetBack]
    public void Callback_GetDailyAwardToC(object data)
    {
        GetDailyAwardToC award = (GetDailyAwardToC)data;
        if (award.ok)
        {
            // The type and id go out on the MissionCallBack message to whatever listeners are
            // registered for a string and an int.
            Messenger<string, int>.Invoke("MissionCallBack", award.type, award.id);
        }
    }
}

public class UpdateMissionDailyPort : IPort
{
    [NetBack]
    public void Callback_UpdateMissionDailyToC(object data)
    {
    }
}

public class Room_FinishPort : IPort
{
    [NetBack]
    public void Callback_Room_FinishToC(object data)
    {
    }
}

public class AllocateChatPort : IPort
{
    [NetBack]
    public void Callback_AllocateChatToC(object data)
    {
        AllocateChatToC chat = (AllocateChatToC)data;
        // The reply carries the chat endpoint, and TalkCore opens a UDP link to that port and ip
        // with _conn.
        TalkCore.Instance.CreateUDP(chat.port, chat.ip, chat._conn);
    }
}

public class Chat_HandShakePort : IPort
{
    [NetBack]
    public void Callback_Chat_HandShakeToC(object data)
    {
        // The handshake's content is unused; only its arrival is reported.
        TalkCore.Instance.RecvHandShake();
    }
}

public class Chat_RecvMsgPort : IPort
{
    [NetBack]
    public void Callback_Chat_RecvMsgToC(object data)
    {
        TalkCore.Instance.RecieveMessage((Chat_RecvMsgToC)data);
    }
}

public class Chat_SendMsgPort : IPort
{
    /// <summary>
    /// Replies to sent chat messages are ignored, while incoming ones arrive through
    /// Chat_RecvMsgPort.
    /// </summary>
    [NetBack]
    public void Callback_Chat_SendMsgToC(object data)
    {
    }
}

public class FeedbackMsgPort : IPort
{
    [NetBack]
    public void Callback_FeedbackMsgToC(object data)
    {
    }
}

public class RemFromChatPort : IPort
{
    [NetBack]
    public void Callback_RemFromChatToC(object data)
    {
    }
}

public class GetRankListPort : IPort
{
    [NetBack]
    public void Callback_GetRankListToC(object data)
    {
        // The received rank list is handed to RankCore.
        RankCore.Instance.GetRankList((GetRankListToC)data);
    }
}

public class RecordBattleDataPort : IPort
{
    [NetBack]
    public void Callback_RecordBattleDataToC(object data)
    {
    }
}

public class GetSignRewardPort : IPort
{
    [NetBack]
    public void Callback_GetSignRewardToC(object data)
    {
    }
}
