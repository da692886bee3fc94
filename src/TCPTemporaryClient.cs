using netprotocol;
using UnityEngine;


   /// <summary>
   /// 客户端TCP网络消息层socket类，每个socket建立的链接都是一个线程，客户端只是短连接
   /// </summary>
  public class TCPTemporaryClient : TcpClientBase
    {

    }
