/*
 * Shared TCP client built from a TCPSocket, a SocketEventDispatcher that buffers received bytes,
 * and a TCPPacketSender that queues outgoing packets and tracks replies. Callers set the address
 * with SetUP, then call ConnectToServer, which builds the parts on first use. The socket's
 * completion callback marks the client connected and active. Update then feeds buffered data to
 * TCPPacketParser and flushes the send queue, and the parser reports answered IDs back through
 * ResposeForID.
 */
using netprotocol;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 客户端TCP网络消息层socket类，每个socket建立的链接都是一个线程，客户端1个，服务器有多个
/// </summary>

    public abstract class TcpClientBase : ConnectBase
    {
        protected TCPSocket _socket;                              // scoket实例对象
        protected SocketEventDispatcher _dispatcher;              // 接收数据缓存池
        protected TCPPacketSender _packetSender;                  // 发送数据缓存池
        protected UnityAction<bool> _connectSuccessCallback;      // 连接后回调
        /// <summary>
        /// Each SendMsg overwrites this, so it holds the most recent message object, including
        /// heartbeats sent by subclasses.
        /// </summary>
        private object _lastSendMsg;                              // 服务器返回消息错误,重新发数据
        /// <summary>
        /// Update does nothing while this is false; connect completion sets it true, while shutdown
        /// and a detected disconnect set it false.
        /// </summary>
        protected bool _active;                                    // 主心跳控制  
        protected bool _isConnected;                             // 本次心跳是否连接
        protected string _ip = string.Empty;                     // 连接的服务器地址
        protected int _port = -1;                                // 连接的服务器端口
        // socket是否连接
        public bool ISConnected
        {
            get {
                return _isConnected;
            }
        }

        public string IP

        {
            get { return _ip; }
        }

        public int Port
        {
            get { return _port; }
        }

    //服务器回包后，告诉响应情况
    public override void ResposeForID(int msgID)
        {
            _packetSender.ServerResponsed(msgID);
        }

        /// <summary>
        /// 要发的数据添加到缓存池里，已备以后的发送或者重新发送
        /// </summary>
        /// <param name="msgObject"></param>
        public override void SendMsg(object msgObject)
        {
            // Recorded before the connection check so reConnectEvt can send it once the connection
            // attempt finishes.
            _lastSendMsg = msgObject;

            if (!_isConnected)
            {
                ConnectToServer(reConnectEvt);
                return;
            }
            //该协议有包回数据那么会返回这个值
       
            int msgID = MessageHelper.Instance.GetID(msgObject.ToString());
            // MessageHelper maps the message object's ToString() to the protocol ID, which is
            // narrowed to UInt16 for the packet header.
            byte[] data = TCPPacketBuilder.Instance.Getpack(msgObject, (ushort)msgID);
            _packetSender.SendRequir(data, msgID);
        }

        /// <summary>
        /// 初始化客户端，调用这个方法来设置服务器的默认IP地址和端口。你应该调用ConnectToServer()方法。
        /// </summary>
        public virtual void InitClient()
        {
          _dispatcher = new SocketEventDispatcher(getServerMessage, true);  
          _socket = new TCPSocket();
      
          _socket.SocketMessageReceivedFromServer += onReceiveMessageFromServer;
          _socket.CloseHandler += closeHandler;
          _socket.ConnectError += connectError;

          _packetSender = new TCPPacketSender();
          _packetSender.Init(_socket);
        }

        /// <summary>
        /// 心跳
        /// </summary>
        public virtual void Update()
        {
         if (!_active)
         {
            return;
         }
         // While a connect callback is set, Update only calls it with the connection result and
         // skips the rest of the frame. Only reConnectEvt and reSendMsgEvt remove themselves, so a
         // caller-supplied callback must do the same or it is called every frame.
         if (_connectSuccessCallback != null)
         {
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
               // A failed response check closes the socket, then reconnects with reSendMsgEvt so
               // the queued head request is sent again.
               ManualShutdown();
               staticReSendLastMsg();
            }    
         }
         else
         {
            // Without a connection the loop stops; only a new connection completion turns it back
            // on.
            _active = false;
         }
        }
        /// <summary>
        /// 因发送或者接受失败掉线
        /// </summary>
        public virtual void ManualShutdown()
        {
            _isConnected = false;
            _active = false;
            _dispatcher.Clean();
            _socket.ManualShutdown();
        }

        /// <summary>
        /// 清空socket
        /// </summary>
        public void Clear()
        {
            ManualShutdown();
            _packetSender.Clean();
        }

        
         public void SetUP(string ip, int port)
         {
             _ip = ip;
             _port = port;
         }

        /// <summary>  
        /// 唯一的和服务器连接方法
        /// </summary>  
        /// <param name="callback">创建成功后的回调</param>  
        public void ConnectToServer( UnityAction<bool> callback = null)
        {
            if (string.IsNullOrEmpty(_ip) || _port == -1)
            {
                return;
            }
            if (_socket == null)
            {
                InitClient();
            }

            // A null callback leaves the delegate unchanged, so Update goes straight to its send
            // and receive path after connecting.
            _connectSuccessCallback += callback;
            _socket.CreateConnectCompleted += onCreateConnectionComplete;
            _socket.CreateConnection(_ip, _port);
        }

        protected void getServerMessage(byte[] data)
        {
            TCPPacketParser.Instance.ParseMsg(data, this);
        }

        /// <summary>  
        /// 通道关闭，回掉函数
        /// </summary>  
        protected void closeHandler()
        {
            _isConnected = false;

        }
        /// <summary>  
        /// 连接错误,回掉函数
        /// </summary>  
        protected void connectError()
        {
            _isConnected = false;
        }

        /// <summary>  
        /// 通信收包回掉函数
        /// </summary>  
        protected void onReceiveMessageFromServer(SocketMessageReceivedFromServer e)
        {
            _dispatcher.AddData(e.Message, e.BytesTransferred);
        }

        /// <summary>  
        /// 创建连接,回掉函数
        /// </summary>  
        protected void onCreateConnectionComplete(CreateConnectionAsyncArgs e)
        {
            // The handler removes itself, so the subscription added by each ConnectToServer call
            // fires only once.
            _socket.CreateConnectCompleted -= this.onCreateConnectionComplete;

             _isConnected = e.ConnectionOk;
             _active = true;
        }

       /// <summary>  
       /// 数据重发
       /// </summary>  
       protected void staticReSendLastMsg()
        {
            ConnectToServer(reSendMsgEvt);
        }

         private void reConnectEvt(bool resault)
         {
             _connectSuccessCallback -= reConnectEvt;
             if (resault)
             {
                 SendMsg(_lastSendMsg);
             }
             else
             {
                 // After a failed attempt everything is shut down and SendMsg runs again. Because
                 // the client is still disconnected, it starts another ConnectToServer with this
                 // same handler, so attempts repeat until one succeeds.
                 Clear();
                 SendMsg(_lastSendMsg);
             }
         }
         private void reSendMsgEvt(bool resault)
         {
             _connectSuccessCallback -= reSendMsgEvt;
             if (resault)
             {
                 //重新发送着个丢失数据错误包
                 TCPPacketSender.RequestRawData pNode = _packetSender.CurHeadMsg;
                 // The request at the head of the sender queue is taken out and submitted again
                 // with the same data and message ID.
                 _packetSender.RemoveMsg(pNode);
                 _packetSender.SendRequir(pNode.Data, pNode.MsgID);
             }
             else
             {
                 ManualShutdown();
                 staticReSendLastMsg();
             }
         }
     }
