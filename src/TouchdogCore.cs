using UnityEngine;
using netprotocol;

/// <summary>
/// Asks the chosen server for the game address and this device's account pid, then goes on to
/// the resource check.
/// </summary>
public class TouchdogCore : SingletonUnity<TouchdogCore>
{
    public void StartAskTouchdog(string userName)
    {
        ServerLstProp server = SingletonUnity<VelranexCore>.Instance.CurServer;
        NetCore.TouchdogIp = server.ip;
        NetCore.TouchdogPort = server.port;
        NetCore.TouchDogConnect.SetUP(server.ip, server.port);

        TouchDogHeadToS msg = new TouchDogHeadToS();
        msg.username = userName;
        NetCore.TouchDogConnect.SendMsg(msg);
    }

    public void OnTouchdogCallBack(TouchDogHeadToC data)
    {
        PlayerPrefs.SetString("AccountPid", data.pid);
        Account.Instance.PID = data.pid;

        NetCore.GameIp = data.ip;
        NetCore.GamePort = data.port;
        NetCore.GameConnect.SetUP(data.ip, data.port);

        SingletonUnity<ResourceCheckCore>.Instance.StartCheck();
    }
}
