/*
 * Runs in-game chat over its own channel. Start asks the game server to allocate a chat. CreateUDP
 * then stores the channel endpoint, and LinkServer binds to it and resends a handshake every
 * second until RecvHandShake confirms it. Sent messages carry the room id and the account pid;
 * each received message overwrites one shared MsgInfo, which is broadcast under "UpdateMsgCache".
 */
using UnityEngine;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;

    public class TalkCore : SingletonUnity<TalkCore>{

        /// <summary>
        /// UDP 信息类
        /// </summary>
        public class UDPInfo{
            public int port;    // udp端口
            public string ip;   // ip
            public int _conn;   // 房间id
        }

        /// <summary>
        /// 消息
        /// </summary>
        public class MsgInfo
        {
            string m_msg;           // 发送消息
            string m_sender_name;   // 发送者名称
            bool m_is_self;         // 是否为本人发送还是来自对方的消息

            public string Msg{
                set { m_msg = value; }
                get { return m_msg; }
            }
            public string SenderName
            {
                set { m_sender_name = value; }
                get { return m_sender_name; }
            }
            public bool IsSelf
            {
                set { m_is_self = value; }
                get { return m_is_self; }
            }

            public void Init(netprotocol.Chat_RecvMsgToC data,bool is_self)
            {
                this.m_msg = data.msg;
                this.m_sender_name = data.sender_name;
                this.m_is_self = is_self;
            }
        }
		
		private int next_send_msg_time; 
		public int NextSendMsgTime
		{
			get{ return next_send_msg_time;}
			set{ next_send_msg_time = value;}
		}

		public string content;

		// 最近的发送的一条消息
		public MsgInfo lastest_msg = new MsgInfo();

		// 服务器下发发送消息的频率
		private float sendRateTime = 10f;

		// 下次发送时间
		private int INTERVAL_TIME = 70;

		/// <summary>
		/// 获得时间戳
		/// </summary>
		/// <returns>The time stamp.</returns>
		public int GetTimeStamp() {
			return 0;
		}

		// 是否握手
		private bool is_handshake;

		// udp
		public UDPInfo udpinfo = new UDPInfo();

		/// <summary>
		/// 创建UDP
		/// </summary>
		public void CreateUDP(int port,string ip,int _conn){
			udpinfo.port = port;
			udpinfo.ip = ip;
			udpinfo._conn = _conn;
			LinkServer ();
		}

		/// <summary>
		/// The message is sent before the flag is checked, so at least one handshake goes out, and
		/// the loop stops on the first tick after confirmation.
		/// </summary>
		IEnumerator SendHandShake(object obj) {
			while (true) {
				NetCore.ChartDoor.SendMsg(obj);
				if (is_handshake)
					break;
				yield return new WaitForSeconds (1f);
			}
		}

		/// <summary>
		/// 连接服务器
		/// </summary>
		public void LinkServer(){
			NetCore.ChartDoor.BindToSever(udpinfo.ip, udpinfo.port);
			netprotocol.Chat_HandShakeToS msg = new netprotocol.Chat_HandShakeToS ();
			msg._conn = udpinfo._conn;
			msg.pid = Account.Instance.PID;
			msg.nickname = Account.Instance.Nickname;
			// A new channel needs its own handshake, so retries go on until it is confirmed.
			is_handshake = false;
			StartCoroutine(SendHandShake ( msg ));
		}

		//接收到服务器发来的握手确认
		public void RecvHandShake() {
			is_handshake = true;
		}

		void Start() {
			netprotocol.AllocateChatToS msg = new netprotocol.AllocateChatToS();
			NetCore.GameConnect.SendMsg(msg); 
		}

		/// <summary>
		/// 释放UDP通道
		/// </summary>
		public void ReleaseUDP(){
			// After closing, talking again needs a new bind through CreateUDP or LinkServer.
			NetCore.ChartDoor.Close();
		}

		/// <summary>
		/// 显示下次允许发送消息的时间
		/// </summary>
		/// <param name="is_success">If set to <c>true</c> is success.</param>
		IEnumerator _ShowNextSendMsgTime(bool is_success){
			// Each call restarts the cooldown at 70 and lowers it by one per second, so a single
			// countdown reaches zero after about 70 seconds; NextSendMsgTime exposes the remaining
			// count.
			next_send_msg_time = INTERVAL_TIME;
			while (this.next_send_msg_time != 0) {
				next_send_msg_time --;
				yield return new WaitForSeconds(1f);
			}
		}

		public void ShowNextSendMsgTime(){
			StartCoroutine (_ShowNextSendMsgTime(true));
		}

		/// <summary>
		/// 发送消息
		/// </summary>
		/// <param name="msg">Message.</param>
		public void SendMessage(string msg){
			netprotocol.Chat_SendMsgToS _cmd = new netprotocol.Chat_SendMsgToS();
			_cmd._conn = udpinfo._conn;
			_cmd.msg = msg;
			_cmd.pid = Account.Instance.PID;
			NetCore.ChartDoor.SendMsg(_cmd);
		}

		/// <summary>
		/// 收到服务器发来的消息
		/// </summary>
		/// <param name="data">Message.</param>
		public void RecieveMessage(netprotocol.Chat_RecvMsgToC data)
		{
			// A message counts as the player's own when its sender name equals the account
			// nickname, so another sender with the same nickname is also treated as self.
			bool is_self = (data.sender_name == Account.Instance.Nickname);  
			// Listeners receive the same MsgInfo object every time, so a listener that keeps
			// messages must copy the fields before the next message arrives.
			lastest_msg.Init (data, is_self);
			Messenger<MsgInfo>.Invoke ("UpdateMsgCache",lastest_msg);
		}


		void OnDestroy() {
		}
	}
