/*
 * Long-lived TCP client that adds heartbeats and automatic reconnection to TcpClientBase. Each
 * frame while connected it drains incoming data and flushes queued sends. It drops the connection
 * if the sender reports an invalid response, and sends HeartBeatToS every NetCore._HEARTBEAT_TIME
 * seconds. Once disconnected it deactivates, broadcasts "NETRECONNECT" and reconnects; on success
 * it sends ReconnectToS with the account's PID and KConn.
 */
using UnityEngine;
using netprotocol;
/// <summary>
/// 客户端TCP网络消息层socket类，每个socket建立的链接都是一个线程，客户端心跳
/// </summary>

    public class TCPPersistentClient : TcpClientBase
    {
        /// <summary>
        /// Starts at 0, so the first heartbeat goes out as soon as Time.time reaches the heartbeat
        /// interval.
        /// </summary>
        private float _lastHeartbeatTm;               // 最后一次心跳时间
        private bool _isReconnecting;                 // 是否心跳重连

        /// <summary>
        /// 连接或者重连的时候为空，此时_isconnect返回false
        /// </summary>
        public override void Update()
        {
            if (!_active) {
                return;
            }
            // A pending connect callback takes the whole frame, and it runs every frame until it
            // removes itself.
            if (_connectSuccessCallback != null) {
                _connectSuccessCallback(_isConnected);
                return;
            }
            if (_isConnected)
            {
                //收客户端数据
                _dispatcher.IncomingData();
                //发送数据
                _packetSender.PacketPending();

                if (!_packetSender.CheckRespValidity())
                {
                    disConnect();                 
                    return;
                }

                if (Time.time - _lastHeartbeatTm >= NetCore._HEARTBEAT_TIME)
                {
                    HeartBeatToS heartBeat = new HeartBeatToS();
                    SendMsg(heartBeat);
                    _lastHeartbeatTm = Time.time;                       
                }
            }
            else
            {
                // 发送了连接且收到连接消息
                _active = false;
                // Clearing _active first stops Update from doing anything until
                // OnReCreateConnectionCompelete sets it back.
                ReConnectToServer();
            }
        }

        /// <summary>
        /// 长连接-心跳重连服务器
        /// </summary>
        public void ReConnectToServer()
        {
            // Blocks a second connection attempt while one is in flight; the flag is cleared only
            // in the completion handler.
            if (_isReconnecting) {
                return;
            }
            // 设置为正连接中
            _isReconnecting = true;
            // 发送重连中消息，提示玩家
            Messenger.Invoke("NETRECONNECT"); 
            // 重连服务器（函数不能重复调用）
            _socket.CreateConnectCompleted += OnReCreateConnectionCompelete; 
            _socket.CreateConnection(IP, Port);
        }

        /// <summary>
        /// 重连成功后的回调（重连后：发送重连消息）
        /// </summary>
        /// <param name="e"></param>
        private void OnReCreateConnectionCompelete(CreateConnectionAsyncArgs e)
        {
            // Unsubscribing first keeps a later connection attempt from firing this handler again.
            _socket.CreateConnectCompleted -= this.OnReCreateConnectionCompelete;
            _isConnected = e.ConnectionOk;
            _isReconnecting = false;

            // 不到下一次心跳不会开始重连，过慢
            _active = true;

            if (_isConnected)
            {
                ReconnectToS reconnect = new ReconnectToS();
                reconnect.pid = Account.Instance.PID;
                reconnect.kconn = Account.Instance.KConn;
                SendMsg(reconnect);
            }
        }

        // 主动断开连接
        private void disConnect()
        {
            this._dispatcher.Clean();
            this._socket.DisConnect();
        }
    }
