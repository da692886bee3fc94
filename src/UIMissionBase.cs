/*
 * One row in the daily-mission list. Init looks up the mission's table row by data.mID and fills
 * the icon, the name, the description, the award line and the progress. It then sets the button by
 * status. OnClickToGetAward asks MissionCore for the award unless the mission is unfinished.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMissionBase : MonoBehaviour
{
    int missionId;
    /// <summary>
    /// Holds the status from Init. OnClickToGetAward checks it on each click.
    /// </summary>
    int state;

    public Image missionIcon;
    public Text missionName, missionInfo, missionAward, missionSchedule;
    public GameObject completeShow;
    public Image missionButton;
    public int linkId;
    public bool isComplete;

    public GameObject button;
    public Text buttonState;

    /// <summary>
    /// 初始化每日任务
    /// </summary>
    /// <param name="data"></param>
    public void Init(data_cs data)
    {
        missionTabelProp mission = missionTabel._tabel[data.mID];
        missionId = mission.id;
        state = data.mStatus;

        missionIcon.sprite = SpriteLoader.LoadUISprite("Common", mission.icon);
        missionName.text = mission.name;
        missionInfo.text = mission.info;

        // An awardType of "money" gets the gold label, and any other value gets the diamond label.
        // For example, awardValue 100 and active 10 read "奖励：金币+100    活跃度+10".
        string awardKind = mission.awardType == "money" ? "奖励：金币+" : "奖励：钻石+";
        string awardValue = mission.awardValue.ToString();
        string active = "    活跃度+" + mission.active;
        missionAward.text = awardKind + awardValue + active;
        // arg1 serves as the target count, so progress 3 of 5 reads "3/5".
        missionSchedule.text = data.mProgress + "/" + mission.arg1;

        //已领取
        if (data.mStatus == 2)
        {
            button.SetActive(false);
            isComplete = true;
        }
        //已完成未领取
        else if(data.mStatus == 1)
        {
            buttonState.text = "领取";
        }
        //未完成
        else if(data.mStatus == 0)
        {
            buttonState.text = "前往";
        }
    }

    //点击奖励
    public void OnClickToGetAward()
    {
        // Unfinished missions send nothing, so the 前往 button does not contact MissionCore. Claimed
        // missions have their button hidden.
        if(state == 0)
        {
            return;
        }
        Singleton<MissionCore>.Instance.SendAwardMessageToService(missionId);
    }
}
