using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tips and prompts shown over the panels: a tip that fades after a moment, a prompt that closes
/// by itself and then calls back, the wait-to-start notice and the scene tip that stays until
/// closed.
/// </summary>
public class PromptCore : SingletonUnity<PromptCore>
{
    private const float TempTipTime = 2f;
    private const float PromptTime = 3f;

    private GameObject _sceneTip;
    private Action _promptCallback;

    private GameObject createTip(string name, string text)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<Text>().text = text;
        GameUtility.SetParentAndRestTransform(go.transform, SingletonUnity<UIManager>.Instance.transform);
        return go;
    }

    public void ShowTempTip(string text)
    {
        Destroy(createTip("TempTip", text), TempTipTime);
    }

    public void ShowPrompt(string text, Action callback)
    {
        _promptCallback = callback;
        Destroy(createTip("Prompt", text), PromptTime);
        Invoke("closePrompt", PromptTime);
    }

    private void closePrompt()
    {
        if (_promptCallback != null)
        {
            Action callback = _promptCallback;
            _promptCallback = null;
            callback();
        }
    }

    public void ShowWaitToStart()
    {
        ShowSceneTip("等待开始");
    }

    public void ShowSceneTip(string text)
    {
        if (_sceneTip == null)
        {
            _sceneTip = createTip("SceneTip", text);
        }
        _sceneTip.GetComponent<Text>().text = text;
    }

    public void CloseSceneTip()
    {
        if (_sceneTip != null)
        {
            Destroy(_sceneTip);
            _sceneTip = null;
        }
    }
}
