using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

public class TCPSocket : SocketBase
{
    private Socket _connection;

    public event Action<SocketMessageReceivedFromServer> SocketMessageReceivedFromServer;

    public event Action<CreateConnectionAsyncArgs> CreateConnectCompleted;

    public event Action CloseHandler;

    public event Action ConnectError;

    public void CreateConnection(string serverAddress, int port)
    {
        // Calling this on a live connection only tears it down and raises CloseHandler; it does
        // not reconnect.
        if (_connection != null && _connection.Connected)
        {
            DisConnect();
            return;
        }

        Debug.Log("Start create tcp connect!");
        AddressFamily addressFamily = NetCore.GetIPAddrInfo(ref serverAddress);

        Debug.LogFormat("创建TCPSocket链接 [ip : {0}, port : {1}]", serverAddress, port);

        _connection = new Socket(addressFamily, SocketType.Stream, ProtocolType.Tcp);
        // Turns off Nagle batching so small game messages go out at once.
        _connection.NoDelay = true;
        // Uses the first resolved address; DNS results with no entries will throw here.
        IPAddress address = Dns.GetHostAddresses(serverAddress)[0];
        IPEndPoint remoteEndPoint = new IPEndPoint(address, port);
        _connection.BeginConnect(remoteEndPoint, Connected, _connection);
    }

    public void DisConnect()
    {
        if (_connection != null && _connection.Connected)
        {
            try
            {
                _connection.Shutdown(SocketShutdown.Both);
                _connection.Close();
                _connection = null;
            }
            catch
            {
                _connection = null;
            }
        }

        // Raised even when there was no open connection to close.
        if (CloseHandler != null)
        {
            CloseHandler();
        }
    }

    /// <summary>
    /// Same teardown as DisConnect, but without raising CloseHandler, so error paths do not also
    /// report a normal close.
    /// </summary>
    public void ManualShutdown()
    {
        if (_connection != null && _connection.Connected)
        {
            try
            {
                _connection.Shutdown(SocketShutdown.Both);
                _connection.Close();
                _connection = null;
            }
            catch
            {
                _connection = null;
            }
        }
    }

    public override void SendMessageToServer(byte[] data)
    {
        // Sends made while disconnected are dropped silently; queued TCP requests stay pending and
        // go out after a timeout.
        if (_connection == null || !_connection.Connected)
        {
            return;
        }

        _connection.BeginSend(data, 0, data.Length, SocketFlags.None,
            SendMessageToServerComplete, _connection);
    }

    private void SendMessageToServerComplete(IAsyncResult iar)
    {
        try
        {
            // The sending socket is the async state; the field may have been cleared or replaced since.
            ((Socket)iar.AsyncState).EndSend(iar);
        }
        catch (Exception)
        {
            // A failed send is left to the pending read, which ends on the same broken connection.
        }
    }

    private void Connected(IAsyncResult iar)
    {
        try
        {
            // The connecting socket arrives as the async state, because the field may have changed
            // since BeginConnect.
            _connection = (Socket)iar.AsyncState;
            if (_connection.Connected)
            {
                _connection.EndConnect(iar);
                // The receive buffer is allocated before CreateConnectCompleted is raised, and the
                // first read starts after it.
                byte[] buffer = new byte[NetCore._BUFFER_SIZE];

                if (CreateConnectCompleted != null)
                {
                    CreateConnectCompleted(new CreateConnectionAsyncArgs(true));
                }

                _connection.BeginReceive(buffer, 0, NetCore._BUFFER_SIZE, SocketFlags.None, ar => KeepConnect(ar, (Socket)iar.AsyncState), buffer);
            }
            else if (CreateConnectCompleted != null)
            {
                // Closed before the result is raised, while the field still holds this socket.
                _connection.Close();
                CreateConnectCompleted(new CreateConnectionAsyncArgs(false));
                DisConnect();
            }
        }
        catch (SocketException)
        {
            if (ConnectError != null)
            {
                ConnectError();
            }

            ManualShutdown();
        }
    }

    /// <summary>
    /// The socket that started the read is passed in, because the field may have been cleared or
    /// replaced by a reconnect since.
    /// </summary>
    private void KeepConnect(IAsyncResult iar, Socket socket)
    {
        try
        {
            int bytesRead = socket.EndReceive(iar);
            if (bytesRead > 0)
            {
                byte[] buffer = (byte[])iar.AsyncState;
                if (this.SocketMessageReceivedFromServer != null && buffer != null)
                {
                    this.SocketMessageReceivedFromServer(new SocketMessageReceivedFromServer(buffer, bytesRead));
                }

                // Each read gets a new buffer because the previous one was handed to listeners,
                // who may still hold it.
                buffer = new byte[NetCore._BUFFER_SIZE];
                socket.BeginReceive(buffer, 0, NetCore._BUFFER_SIZE, SocketFlags.None, ar => KeepConnect(ar, socket), buffer);
            }
            else if (socket == _connection)
            {
                // A zero-byte read means the peer closed, so the connection is closed and
                // CloseHandler raised. A socket no longer in the field was shut down by this client.
                DisConnect();
            }
        }
        catch (SocketException e) when (e.SocketErrorCode != SocketError.OperationAborted)
        {
            if (ConnectError != null)
            {
                ConnectError();
            }

            ManualShutdown();
        }
        catch (Exception)
        {
            // A read still pending when its socket was shut down for a reconnect ends here.
        }
    }
}
