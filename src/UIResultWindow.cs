/*
 * Runs the result screen each time the window is enabled. The master's camp is compared with
 * GameRuleCore's winner to choose win or lose, which picks the sound and the fx_win or fx_lose
 * effect, and the EndBlack overlay is shown. The text and button stay hidden for three seconds
 * until a coroutine reveals them. CountinueToFinish opens UIFinish, hides them again, and closes
 * the overlay and this window.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIResultWindow : UIBase
{
    public GameObject text;
    public GameObject button;
    public RectTransform centerPoint;

    public override void Start()
    {
        base.Start();
    }

    private void OnEnable()
    {
        DoResultShow();
        // These hides still land before the reveal, because the coroutine started in DoResultShow
        // yields on its three-second wait before it touches anything.
        text.SetActive(false);
        button.SetActive(false);
    }

    private void DoResultShow()
    {
        SingletonUnity<MusicManager>.Instance.Stop(0.5f);

        bool result = SingletonUnity<GameCore>.Instance.Master.Camp == SingletonUnity<GameRuleCore>.Instance.Winner;

        string animFileName = null;
        if (result == true)
        {
            animFileName = "win";

            SingletonUnity<SoundManager>.Instance.PlaySound("Win");
        }
        else
        {
            animFileName = "lose";
            SingletonUnity<SoundManager>.Instance.PlaySound("Lose");
        }

        SingletonUnity<EndBlack>.Instance.OnShow();

        LoaderBase.CreateObj(PathManager.SpineFxPath + "fx_" + animFileName);
        StartCoroutine(LoopAnimation(result, animFileName));
    }

    IEnumerator LoopAnimation(bool isWin, string fxName)
    {
        yield return new WaitForSeconds(3f);
        //设置余下的按钮
        text.SetActive(true);
        button.SetActive(true);
    }

    public void CountinueToFinish()
    {
        SingletonUnity<UIManager>.Instance.Show(EUIType.UIFinish);
        text.SetActive(false);
        button.SetActive(false);
        SingletonUnity<EndBlack>.Instance.OnClose();
        SingletonUnity<UIManager>.Instance.Close(EUIType.UIResultWindow);
    }
}
