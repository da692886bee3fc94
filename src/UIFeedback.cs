/*
 * Feedback form. Start caches the Text components of Title and Content, and CommitFeedback sends
 * both through FeedbackCore only when neither is empty. It then goes back to the main menu and
 * shows a thank-you tip.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 反馈
/// </summary>
public class UIFeedback : UIBase
{
    public GameObject Title, Content;
    private Text title_text, content_text;


    public override void OnClose()
    {
        base.OnClose();
    }

    //回退
    public void CloseWindow()
    {
         // Returning to the main menu means closing this panel and opening UIMainMenu.
         SingletonUnity<UIManager>.Instance.Close(EUIType.UIFeedback);
        SingletonUnity<UIManager>.Instance.AddShow(EUIType.UIMainMenu);
    }

    public override void OnShow()
    {
        base.OnShow();
    }

    public override void Start()
    {
        base.Start();
        // Until Start has run these are null, so CommitFeedback depends on it.
        title_text = Title.GetComponent<Text>();
        content_text = Content.GetComponent<Text>();
    }


    //提交反馈
    public void CommitFeedback()
    {
        // An empty title or an empty body only shows a hint and sends nothing.
        if (title_text.text.Length == 0 || content_text.text.Length == 0)
        {
            SingletonUnity<PromptCore>.Instance.ShowTempTip("请输入标题和内容再发送哦^_^！");
            return;
        }

        Singleton<FeedbackCore>.Instance.CommitFeedback(title_text.text, content_text.text);
        CloseWindow();

        SingletonUnity<PromptCore>.Instance.ShowTempTip("发送成功！感谢您给我们提意见！");
    }
}
