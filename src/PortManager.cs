/*
 * Registers a fixed set of port objects with the message system. Each one is kept in portList.
 * Every public method on it that carries the NetBack attribute is subscribed to Messenger<object>
 * as a Callback<object>, under the method's name with "Callback_" removed, so a message raised
 * under that name reaches the method.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

public class PortManager : Singleton<PortManager>
{
    public List<IPort> portList = new List<IPort>();

    public void Init()
    {
        Bind(new HeartBeatPort());
        Bind(new LoginGatePort());
        Bind(new ReconnectPort());
        Bind(new SystemErrorPort());
        Bind(new TouchDogHeadPort());
        Bind(new MultiGame_GetMatchResultPort());
        Bind(new MultiGame_MatchPort());
        Bind(new Room_HandshakePort());
        Bind(new Room_FrameDataPort());
        Bind(new Room_PollFramePort());
        Bind(new SetNicknamePort());
        Bind(new BuyGoodsPort());
        Bind(new MultiGame_FinishPort());
        Bind(new GetDailyAwardPort());
        Bind(new UpdateMissionDailyPort());
        Bind(new Room_FinishPort());
        Bind(new AllocateChatPort());
        Bind(new Chat_HandShakePort());
        Bind(new Chat_RecvMsgPort());
        Bind(new Chat_SendMsgPort());
        Bind(new FeedbackMsgPort());
        Bind(new RemFromChatPort());

        Bind(new GetRankListPort());
        Bind(new RecordBattleDataPort());
        Bind(new GetSignRewardPort());
    }

    private void Bind(IPort objPort)
    {
        BindMethod(objPort);
        portList.Add(objPort);
    }

    private void BindMethod(object objClass)
    {
        Type type = objClass.GetType();
        // GetMethods returns public methods only, inherited ones included, so a non-public handler
        // is never subscribed.
        MethodInfo[] methods = type.GetMethods();
        foreach (MethodInfo methodInfo in methods)
        {
            Attribute customAttribute = Attribute.GetCustomAttribute(methodInfo, typeof(NetBack));
            if (customAttribute != null)
            {
                // Callback_Foo becomes Foo; a name without the prefix is used whole.
                string messageName = methodInfo.Name.Replace("Callback_", string.Empty);
                // CreateDelegate throws if the method's signature does not fit Callback<object>,
                // which stops Init at that port.
                Delegate handler = Delegate.CreateDelegate(typeof(Callback<object>), objClass, methodInfo);
                Messenger<object>.AddListener(messageName, (Callback<object>)handler);
            }
        }
    }
}
