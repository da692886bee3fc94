/*
 * Main menu panel. Start fills the money, RMB and nickname texts from Account and reports mission
 * progress. InitRank builds the rank badge from the account's rank. The button handlers open other
 * panels through UIManager. The right-side toggle switches the side systems between spread and
 * retracted with a 0.75 s debounce.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIMainMenu : UIBase
{
    [Header("Top部分")]
    public Text userName;
    public Text levelText;
    public Slider expProgress;
    public InputField stageSelecter;
    public GameObject rightButton;
    public Animator rightSystemsAni;
    public GameObject spreadImage;
    public GameObject retractImage;
    public UIRecieveMsg recieveMsg;
    public GameObject star;

    private float rightButtonRateTime;
    private bool rightButtonRetract = true;
    private float rightButtonRate = 0.75f;

    public Text userMoney;
    public Text userRMB;
    public Transform rank;
    private int tid = 0;
    

    /// <summary>
    /// 面板刚加载就绪
    /// </summary>
    public override void Start()
    {
        base.Start();
        Account account = Singleton<Account>.Instance;
        userMoney.text = account.Money.ToString();
        userRMB.text = account.RMB.ToString();
        userName.text = account.Nickname;
        Singleton<MissionCore>.Instance.UpdateMissionSchedule(12, 1);
    }

    /// <summary>
    /// Expects rank's first three children to be the icon, the title and the star container, in
    /// that order. Existing stars are only deactivated, so each call adds another star_count copies
    /// of the star prefab under the container.
    /// </summary>
    public void InitRank()
    {
        Transform icon = rank.GetChild(0);
        Transform title = rank.GetChild(1);
        Transform stars = rank.GetChild(2);

        for (int i = 0; i < stars.childCount; i++)
        {
            stars.GetChild(i).gameObject.SetActive(false);
        }

        title.GetComponent<Text>().text = Singleton<Account>.Instance.Rank.rank_level + Singleton<Account>.Instance.Rank.level_count;

        for (int i = 0; i < Singleton<Account>.Instance.Rank.star_count; i++)
        {
            UnityEngine.Object.Instantiate(star, stars, false);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    public void OnBtnEnterClick()
    {
        SingletonUnity<UIManager>.Instance.AddShow(EUIType.UIChooseHero);
    }

    /// <summary>
    /// 准备好开始游戏
    /// </summary>
    public void ReadyToStartGame()
    {
        SingletonUnity<UIManager>.Instance.AddShow(EUIType.UIChooseHero);
    }

    /// <summary>
    /// 退出登陆 按钮
    /// </summary>
    public void ClearSaveData()
    {
        // Removes every PlayerPrefs key, not only login data.
        PlayerPrefs.DeleteAll();
    }

    public void ClickRightRetractButton()
    {
        // Clicks within 0.75 s of the last accepted click are ignored. Since rightButtonRateTime
        // starts at 0, this also drops clicks made before Time.time reaches 0.75.
        if (Time.time - rightButtonRateTime < rightButtonRate)
        {
            return;
        }
        // rightButtonRetract starts true, so the first accepted click retracts the systems. Each
        // accepted click then alternates.
        if (rightButtonRetract)
        {
            rightSystemsAni.SetTrigger("retract");
            spreadImage.SetActive(false);
            retractImage.SetActive(true);
        }
        else
        {
            rightSystemsAni.SetTrigger("spread");
            spreadImage.SetActive(true);
            retractImage.SetActive(false);
        }

        rightButtonRetract = !rightButtonRetract;
        rightButtonRateTime = Time.time;
    }

    /// <summary>
    /// 开启二级界面
    /// </summary>
    /// <param name="type"></param>
    public void OpenUIPenal(int type)
    {
        // The int parameter is compared against EUIType values so it can be bound to a button
        // event. Values not listed open nothing.
        switch (type)
        {
            case (int)EUIType.UIRank:
                SingletonUnity<UIManager>.Instance.AddShow(EUIType.UIRank);
                break;
            case (int)EUIType.UICharacter:
                SingletonUnity<UIManager>.Instance.AddShow(EUIType.UICharacter);
                break;
            case (int)EUIType.UIShop:
                SingletonUnity<UIManager>.Instance.AddShow(EUIType.UIShop);
                break;
            case (int)EUIType.UIMission:
                SingletonUnity<UIManager>.Instance.AddShow(EUIType.UIMission);
                break;
            case (int)EUIType.UITalkWindow:
                SingletonUnity<UIManager>.Instance.AddShow(EUIType.UITalkWindow);
                break;
            case (int)EUIType.UIFeedback:
                SingletonUnity<UIManager>.Instance.AddShow(EUIType.UIFeedback);
                break;
            default:
                break;
        }
    }


    private void Close()
    {
        // Closes every panel managed by UIManager, not only this one.
        SingletonUnity<UIManager>.Instance.CloseAll();
    }
}
