/*
 * Non-blocking UDP socket with a background receive thread. Bind creates and binds the socket,
 * records the server endpoint, starts receiveData and raises CreateConnectCompleted. receiveData
 * polls and raises SocketMessageReceivedFromServer on that thread. SendMessageToServer sends to
 * the recorded endpoint if the socket becomes writable within a short poll. Close stops the loop,
 * joins the thread, then closes the socket and raises CloseHandler.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

public class UDPSocket : SocketBase
{
    public Thread ReceiveThread;

    private Socket _connection;

    private bool _running;

    private IPEndPoint _sender;

    private EndPoint _serverEP;

    /// <summary>
    /// Poll takes microseconds: 100000 is 0.1 s, so the loop rechecks _running at least ten times a
    /// second.
    /// </summary>
    private const int _SocketReceivePollTime = 100000;

    /// <summary>
    /// 5000 microseconds is 5 ms.
    /// </summary>
    private const int _SocketSendPollTime = 5000;

    private byte[] receiveBuffer;

    private int receiveLen;

    public event Action<SocketMessageReceivedFromServer> SocketMessageReceivedFromServer;

    public event Action<CreateConnectionAsyncArgs> CreateConnectCompleted;

    public event Action CloseHandler;

    public event Action ConnectError;

    public void Bind(string serverAddress, int port)
    {
        // A second Bind while a socket exists does nothing and raises no event.
        if (_connection != null)
        {
            return;
        }

        Debug.Log("Start create udp connect!");
        AddressFamily addressFamily = NetCore.GetIPAddrInfo(ref serverAddress);
        Debug.LogFormat("创建UDPSocket链接 [ip : {0}, port : {1}]", serverAddress, port);
        _connection = new Socket(addressFamily, SocketType.Dgram, ProtocolType.Udp);
        IPEndPoint localEP = null;
        if (addressFamily == AddressFamily.InterNetwork)
        {
            localEP = new IPEndPoint(IPAddress.Any, 0);
        }
        else
        {
            localEP = new IPEndPoint(IPAddress.IPv6Any, 0);
        }

        // _serverEP holds the local wildcard endpoint with port 0, so the system picks the port;
        // packets are sent to _sender.
        _serverEP = localEP;
        _connection.Bind(_serverEP);
        _connection.Blocking = false;
        // IPAddress.Parse takes only a literal address; a host name throws FormatException.
        _sender = new IPEndPoint(IPAddress.Parse(serverAddress), port);
        receiveBuffer = new byte[1024];
        _running = true;
        ReceiveThread = new Thread(receiveData);
        ReceiveThread.IsBackground = true;
        ReceiveThread.Start();
        if (CreateConnectCompleted != null)
        {
            CreateConnectCompleted(new CreateConnectionAsyncArgs(true));
        }
    }

    private void receiveData()
    {
        while (_running)
        {
            try
            {
                if (!_connection.Poll(_SocketReceivePollTime, SelectMode.SelectRead))
                {
                    continue;
                }

                int bytesRead = _connection.Receive(receiveBuffer);
                if (this.SocketMessageReceivedFromServer != null && bytesRead > 0)
                {
                    // The event hands out receiveBuffer itself, on the receive thread, and the
                    // next Receive overwrites it.
                    this.SocketMessageReceivedFromServer(new SocketMessageReceivedFromServer(receiveBuffer, bytesRead));
                }
            }
            catch (SocketException ex)
            {
                // These two errors are skipped: ConnectionReset can follow an unreachable-port
                // reply to an earlier send, and MessageSize follows a datagram larger than 1024
                // bytes.
                if (ex.SocketErrorCode == SocketError.ConnectionReset || ex.SocketErrorCode == SocketError.MessageSize)
                {
                    continue;
                }

                if (ConnectError != null)
                {
                    ConnectError();
                }

                Debug.LogErrorFormat("接受UDP消息错误 : {0}", ex.Message);
            }
        }
    }

    public override void SendMessageToServer(byte[] data)
    {
        if (_connection == null)
        {
            return;
        }

        try
        {
            if (!_connection.Poll(_SocketSendPollTime, SelectMode.SelectWrite))
            {
                // If the socket is not writable within 5 ms, this packet is dropped without
                // notice.
                return;
            }

            _connection.SendTo(data, data.Length, SocketFlags.None, _sender);
        }
        catch (SocketException ex)
        {
            if (ex.SocketErrorCode != SocketError.MessageSize && ConnectError != null)
            {
                ConnectError();
            }
        }
    }

    public void Close()
    {
        // Stops the loop and waits for the thread to leave it before the socket is closed.
        _running = false;
        if (ReceiveThread != null)
        {
            // Join can take up to one poll period, 0.1 s.
            ReceiveThread.Join();
        }

        ReceiveThread = null;
        if (_connection != null)
        {
            _connection.Close();
        }

        _connection = null;
        if (CloseHandler != null)
        {
            CloseHandler();
        }
    }
}
