/*
 * Steps through startup: StartInit asks TouchdogCore with the user name, EndInit starts login, and
 * Complete hides the init UI.
 */
using UnityEngine;

public class InitCore : SingletonUnity<InitCore> {
    [SerializeField]
    private UIInit _initUI;

    public void StartInit(string userName)
    {
        TouchdogCore.Instance.StartAskTouchdog(userName);
    }

    public void EndInit()
    {
        LoginCore.Instance.StartLogin();       
    }

    public void Complete()
    {
        _initUI.gameObject.SetActive(false);
    }
}
