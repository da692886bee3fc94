/*
 * Runs the daily-mission panel. Start loads the row prefab, subscribes SendAwardMessageCallBack to
 * "MissionCallBackToUI", and then fills the money, the mission list and the activity section.
 * Every award callback redraws all three parts, and OnDestroy removes the listener.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using netprotocol;

/// <summary>
/// 每日任务
/// </summary>
public class UIMission : UIBase
{
    public Text myMoney, myRMB;
    public Transform scrollViewRoot;
    public Slider activeSlider;
    public List<Image> activeImages;
    public List<Text> activeValues;
    public Text activeToday;

    //任务基础
    GameObject baseMission;

    public override void Start()
    {
        base.Start();

        baseMission = (GameObject)Resources.Load("UI/UIMissionBase");
        // The same callback handles every award result, whatever its type or id.
        Messenger<string, int>.AddListener("MissionCallBackToUI", SendAwardMessageCallBack);

        UpdateMoney();

        UpdateMissionView();

        UpdateActive();
    }

    /// <summary>
    /// However the panel is closed, its award callback goes with it.
    /// </summary>
    void OnDestroy()
    {
        Messenger<string, int>.RemoveListener("MissionCallBackToUI", SendAwardMessageCallBack);
    }

    void UpdateMoney()
    {
        myMoney.text = Singleton<Account>.Instance.Money.ToString();
        myRMB.text = Singleton<Account>.Instance.RMB.ToString();
    }

    void UpdateMissionView()
    {
        // The list is rebuilt from scratch, so the old rows are cleared first to keep callbacks
        // from stacking duplicates.
        GameUtility.ClearAllChildren(scrollViewRoot);

        GameObject obj;

        // Three passes give the display order: claimed missions (status 2), then finished but
        // unclaimed (1), then unfinished (0). A mission with any other status gets no row.
        foreach (var u in Singleton<Account>.Instance.GetMissionDaily().Mission.Values)
        {
            if (u.mStatus == 2)
            {
                obj = Instantiate(baseMission, scrollViewRoot, false);
                UIMissionBase mb = obj.GetComponent<UIMissionBase>();
                mb.Init(u);

            }
        }
        foreach (var u in Singleton<Account>.Instance.GetMissionDaily().Mission.Values)
        {
            if (u.mStatus == 1)
            {
                obj = Instantiate(baseMission, scrollViewRoot, false);
                UIMissionBase mb = obj.GetComponent<UIMissionBase>();
                mb.Init(u);
            }
        }
        foreach (var u in Singleton<Account>.Instance.GetMissionDaily().Mission.Values)
        {
            if (u.mStatus == 0)
            {
                obj = Instantiate(baseMission, scrollViewRoot, false);
                UIMissionBase mb = obj.GetComponent<UIMissionBase>();
                mb.Init(u);
            }
        }
    }

    /// <summary>
    /// The type and id are not read. Any award result triggers a full redraw.
    /// </summary>
    void SendAwardMessageCallBack(string type, int id)
    {
        UpdateMoney();
        UpdateMissionView();
        UpdateActive();
    }

    void UpdateActive()
    {
        foreach (var u in activeTabel._tabel.Values)
        {
        }
    }

    public void Close()
    {
        // Closing this panel also reopens the main menu.
        SingletonUnity<UIManager>.Instance.Close(EUIType.UIMission);
        SingletonUnity<UIManager>.Instance.AddShow(EUIType.UIMainMenu);
    }
}
