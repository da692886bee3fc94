using UnityEngine;
using UnityEngine.UI;

public class UITalk : UIBase
{
    [SerializeField]
    private InputField _input;

    [SerializeField]
    private Text _msgText;

    /// <summary>
    /// Opening the window makes the chat object on first use; its Start asks the server for a
    /// channel.
    /// </summary>
    public override void Start()
    {
        base.Start();
        Messenger<TalkCore.MsgInfo>.AddListener("UpdateMsgCache", ShowMsg);
        SingletonUnity<TalkCore>.Instance.enabled = true;
    }

    void ShowMsg(TalkCore.MsgInfo msg)
    {
        _msgText.text += msg.SenderName + ": " + msg.Msg + "\n";
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SendMessage()
    {
        SingletonUnity<TalkCore>.Instance.SendMessage(_input.text);
    }

    /// <summary>
    /// Deactivating only hides the window; the object stays in the scene for reuse.
    /// </summary>
    public void CloseWindow()
    {
        this.gameObject.SetActive(false);
    }
}
