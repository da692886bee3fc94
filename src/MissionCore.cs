/*
 * Tracks daily mission progress on the account, uploads it, requests rewards and applies them when
 * the server confirms. Init subscribes the confirmation handler to "MissionCallBack", so it must
 * run before any reward reply arrives. Mission status moves from 0 (in progress) to 1 (claimable)
 * to 2 (claimed).
 */
using UnityEngine;
using System.Net.Sockets;
public class MissionInfo
{
	public int id;                  //任务id
	public int schedule;			//任务进度
	public bool isComplete;		    //完成状态

	/*
	 * 			任务状态：	
	 * 				0 初始状态
	 * 				1 完成任务可领取奖励
	 * 				2 已领取奖励
	  */
}
public class MissionCore : Singleton<MissionCore> {

	public MissionCore ()  
	{
	}

	public void Init(){
		Messenger<string,int>.AddListener("MissionCallBack",SendActiveMessageCallBack);
	}

	/// <summary>
	/// 检查各种类型的任务是否完成
	/// </summary>
	/// <returns>The mission complete.</returns>
	public bool CheckMissionComplete(int type){

		bool isComplete = false;
		// Only types 1 and 12 run a check: 1 yields false and 12 yields true. The other listed
		// types stay false, and unknown types return false at once.
		switch (type){
			case 1:			//登陆
			isComplete = CheckType_01();
			break;
			case 2:			//对局数
				break;
			case 3:			//对局胜利
				break;
			case 4:
				break;
			case 5:
				break;
			case 6:
				break;
			case 7:
				break;
			case 8:
				break;
			case 9:
				break;
			case 10:
				break;
			case 11:
				break;
			case 12:		//分享
			isComplete = CheckType_12();
				break;
			default:
			isComplete = false;
				return false;
		}
		return isComplete;
	}

#region 任务完成判断 type
	private bool CheckType_01(){
	
		return false;
	}

	private bool CheckType_12(){

		return true;
	}
#endregion

	/// <summary>
	/// 上传任务进度
	/// </summary>
	public void SendSchedule(int missionId){
        netprotocol.UpdateMissionDailyToS msg = new netprotocol.UpdateMissionDailyToS();
		msg.id = missionId;
		msg.progress = Account.Instance.GetMissionDaily().Mission[missionId].mProgress;
        NetCore.GameConnect.SendMsg(msg); 
	}

	/// <summary>
	/// 更新任务进度
	/// </summary>
	/// <param name="id"></param>
	/// <param name="schedule"></param>
	public void UpdateMissionSchedule(int id ,int schedule){
	
		// Missions that are already claimable or claimed ignore further progress.
		if (Account.Instance.GetMissionDaily().Mission[id].mStatus >= 1) return;

		Account.Instance.GetMissionDaily().Mission[id].mProgress += schedule;
        // Status becomes claimable once progress reaches the table condition: progress 3 plus 2
        // against a condition of 5 gives 5, so status turns 1. Progress is uploaded after every
        // accepted update either way.
        if (Account.Instance.GetMissionDaily().Mission[id].mProgress >= missionTabel._tabel[id].arg1_condition)
            Account.Instance.GetMissionDaily().Mission[id].mStatus = 1;
		SendSchedule(id);
	}

	/// <summary>
	/// 领取任务奖励
	/// </summary>
	/// <param name="missionId"></param>
	public void SendAwardMessageToService(int missionId){
		
		netprotocol.GetDailyAwardToS msg = new netprotocol.GetDailyAwardToS ();
		msg.id = missionId;
        msg.type = "mission_daily";
        NetCore.GameConnect.SendMsg(msg); 
	}

    public void SendUpdateMessageToService(){
       
    }
		
	public void SendActiveMessageToService(){
		
	}

	/// <summary>
	/// 收到领取回应之后，回调
	/// </summary>
	/// <param name="type"></param>
	public void SendActiveMessageCallBack(string type,int id){

		if (type == "mission_daily")
        {
			// The mission is marked claimed before the award is added; award types other than
			// money and rmb grant nothing.
			Account.Instance.GetMissionDaily().Mission[id].mStatus = 2;

            if (missionTabel._tabel[id].awardType == "money")
            {
                Account.Instance.Money += missionTabel._tabel[id].awardValue;
            }
            else if (missionTabel._tabel[id].awardType == "rmb")
            {
                Account.Instance.RMB += missionTabel._tabel[id].awardValue;
            }
		}
        else if(type == "activity")
        {
            // An activity row carries its own money and RMB awards; either may be zero.
            if (activeTabel._tabel[id].awardMoney > 0)
            {
                Account.Instance.Money += activeTabel._tabel[id].awardMoney;
            }
            if (activeTabel._tabel[id].awardRMB > 0)
            {
                Account.Instance.RMB += activeTabel._tabel[id].awardRMB;
            }
        }
		// The UI is notified for every type, including types neither branch handled.
		Messenger<string,int>.Invoke("MissionCallBackToUI",type,id);
	}

}
