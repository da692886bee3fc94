/*
 * Runs the login exchange. StartLogin sends the account ids over the game connection.
 * OnLoginCallBack sets up the account and shows the nickname screen when the reply has no
 * nickname, or else moves to the main menu. RequirNikeName and OnSetNicknameCallBack form the same
 * round trip for choosing a nickname.
 */
using UnityEngine;
using UnityEngine.UI;
using netprotocol;

public class LoginCore : SingletonUnity<LoginCore> {    
    public void StartLogin()
    {
        LoginGateToS proc = new LoginGateToS();
        // The PID is sent as both username and pid.
        proc.username = Account.Instance.PID;
        proc.pid = Account.Instance.PID;
        proc.short_id = Account.Instance.SID;

        PlayerPrefs.SetInt("ShowSignWindow", 0);
        NetCore.GameConnect.SendMsg(proc);
    }

    public void OnLoginCallBack(netprotocol.LoginGateToC data)
    {
        InitCore.Instance.Complete();
        Account.Instance.Init(data);
        if (string.IsNullOrEmpty(data.user.nickname))
        {
            UIManager.Instance.Show(EUIType.UILogin);
        }
        else
        {
            Account.Instance.Nickname = data.user.nickname;            
            GameStatusMachine.Instance.ChangeStatus(EGameStatusEnum.MainMenu);
        }      
    }

    public void RequirNikeName(string userName)
    {
        SetNicknameToS proc = new SetNicknameToS();
        proc.nickname = userName; 
        NetCore.GameConnect.SendMsg(proc);
    }

    public void OnSetNicknameCallBack(string nickeName)
    {
        Account.Instance.Nickname = nickeName;
        UIManager.Instance.Close(EUIType.UILogin);
        GameStatusMachine.Instance.ChangeStatus(EGameStatusEnum.MainMenu);
    }
}
