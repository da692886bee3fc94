/*
 * Drives matchmaking: it sends a match request, then polls every two seconds until the server
 * reports a final result. Status 1 means still matching and keeps the largest group size seen in
 * playerNum. Status 0 starts the room, shows the wait prompt and switches to the Game status, and
 * status 2 stops polling. Any other status keeps the poll running.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Collections;


public class RoomMatchCore : SingletonUnity<RoomMatchCore> {

    bool _getResult;

    public int playerNum;
	public string stage = "Game";
    public netprotocol.MultiGame_GetMatchResultToC matchData;

		public RoomMatchCore ()  
		{
		}

		/// <summary>
		/// 请求进入游戏
		/// </summary>
		public void RequirEnterGame(int tid){
            netprotocol.MultiGame_MatchToS msg = new netprotocol.MultiGame_MatchToS ();
			msg.tid = tid;
            NetCore.GameConnect.SendMsg(msg); 
			// Resetting the flag here lets the next ScheduleGetMatchResult poll again; without it,
			// an earlier finished match would end the loop at once.
			_getResult = false;
		}

		/// <summary>
		/// 2s定时，获取战场组队信息
		/// </summary>
		public void ScheduleGetMatchResult(){
			StartCoroutine(waitMachResault());
		}

		IEnumerator waitMachResault()
		{
			while (!_getResult) {
                netprotocol.MultiGame_GetMatchResultToS msg = new netprotocol.MultiGame_GetMatchResultToS();
                NetCore.GameConnect.SendMsg(msg);
                Debug.Log("匹配中...");
				yield return new WaitForSeconds(2);
			}
		}

        public void OnMatchResultFormServer(netprotocol.MultiGame_GetMatchResultToC data)
        {
            matchData = data;
            if (data.status == 1)
            {
                if (data.group.Count > playerNum)
                    playerNum = data.group.Count;
            }
            else if (data.status == 0)
            {
                Debug.Log("匹配完成");
                _getResult = true;
                Singleton<GameAward>.Instance.Init(data);
                RoomCore.Instance.StartRoom(data);
                SingletonUnity<PromptCore>.Instance.ShowWaitToStart();
                SingletonUnity<GameStatusMachine>.Instance.ChangeStatus(EGameStatusEnum.Game);
            }
            else if (data.status == 2)
            {
                Debug.Log("匹配失败");
                _getResult = true;
            }
        }
}
