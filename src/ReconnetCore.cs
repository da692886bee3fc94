using UnityEngine;
using netprotocol;

/// <summary>
/// Tells the player while the game connection is being made again, until the server accepts
/// the reconnect.
/// </summary>
public class ReconnetCore : Singleton<ReconnetCore>
{
    public void Init()
    {
        Messenger.AddListener("NETRECONNECT", OnReconnecting);
    }

    private void OnReconnecting()
    {
        SingletonUnity<PromptCore>.Instance.ShowSceneTip("网络重连中...");
    }

    public void OnReconnect(ReconnectToC data)
    {
        if (data.ok)
        {
            SingletonUnity<PromptCore>.Instance.CloseSceneTip();
        }
        else
        {
            Debug.LogError("Reconnect refused");
        }
    }
}
