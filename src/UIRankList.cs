/*
 * Shows a ranking list. On start it subscribes to the "ShowRankList" message and asks RankCore for
 * rankings, and each reply spawns one UIRankUnit row per entry under rank_panel. CloseRankWindow
 * removes the rows, drops the subscription and returns to the main menu through UIManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIRankList : UIBase
{
    public GameObject UIRankUnit;
    public Transform rank_panel;
    public Transform rank_list;
    public override void OnShow()
    {
        base.OnShow();
    }

    public override void Start()
    {
        base.Start();
        // The listener is registered before the request so a reply raised during BegRankList is
        // not missed; it is removed in CloseRankWindow, or in OnDestroy when closed otherwise.
        Messenger<List<RankCore.rank_data>>.AddListener("ShowRankList", ShowRankList);
        Singleton<RankCore>.Instance.BegRankList();
    }
    

    public override void OnClose()
    {
        base.OnClose();
    }
    void OnDestroy()
    {
        Messenger<List<RankCore.rank_data>>.RemoveListener("ShowRankList", ShowRankList);
    }

    public void CloseRankWindow()
    {
        GameUtility.ClearAllChildren(rank_panel);
        Messenger<List<RankCore.rank_data>>.RemoveListener("ShowRankList", ShowRankList);
        SingletonUnity<UIManager>.Instance.Close(EUIType.UIRank);
        SingletonUnity<UIManager>.Instance.AddShow(EUIType.UIMainMenu);
        
    }
    private void ShowRankList(List<RankCore.rank_data> data)
    {
        // Five or fewer entries lock the list vertically, while six or more let it scroll.
        if (data.Count <= 5)
        {
            rank_list.GetComponent<ScrollRect>().vertical = false;
        } else
        {
            rank_list.GetComponent<ScrollRect>().vertical = true;
        }
                foreach (RankCore.rank_data it in data)
        {
            // Passing false as the last argument makes the row keep its prefab local layout
            // instead of its world position under rank_panel.
            GameObject go = Instantiate(UIRankUnit,rank_panel,false);
            go.GetComponent<UIRankUnit>().init(it);

        }
    }
}
