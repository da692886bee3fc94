/*
 * Requests the ranking list from the game server. When the reply reaches GetRankList, each entry
 * is copied into a rank_data row and the list is broadcast under "ShowRankList".
 */
using UnityEngine;
using System.Net.Sockets;
using System.Collections.Generic;
public class RankCore : Singleton<RankCore> {

		public RankCore ()  
		{
		}
        
        public class rank_data
        {
            public int pid;
            public int total_match_count;
            public int won_match_count;
            public int lv;
            public int exp;
            public string nickname;

            /// <summary>
            /// Copies the fields of one server entry as given; no checks are made.
            /// </summary>
            public void Init(int _pid,int _total_match_count,int _won_match_count,int _lv,int _exp,string _nickname)
            {
                 pid = _pid;
                 total_match_count = _total_match_count;
                 won_match_count = _won_match_count;
                 lv = _lv;
                 exp = _exp;
                 nickname = _nickname;
            }
        }

		/// <summary>
		/// 申请匹配的战绩
		/// </summary>
		public void BegRankList(){
            netprotocol.GetRankListToS msg = new netprotocol.GetRankListToS();
			NetCore.GameConnect.SendMsg(msg); 
		}


		public void GetRankList(netprotocol.GetRankListToC data){

            List<rank_data> rankList = new List<rank_data>();
            // Rows keep the server's order, and each reply gets a fresh list, so listeners can
            // hold on to it.
            foreach (var rank in data.rank_list)
            {
                rank_data row = new rank_data();
                row.Init(rank.pid, rank.total_match_count, rank.won_match_count, rank.lv, rank.exp, rank.nickname);
                rankList.Add(row);
            }
            Messenger<List<rank_data>>.Invoke("ShowRankList", rankList);
		}
}
