/*
 * Connects a UDPSocket to a SocketEventDispatcher for incoming data and a UDPPacketSender for
 * outgoing data. Received bytes go from the socket's event into the dispatcher. Each Update hands
 * the dispatcher's data to UDPPacketParser and gives the sender one turn. SendMsg builds a packet
 * with UDPPacketBuilder and passes it to the sender. InitClient must run before any other member.
 */
using netprotocol;

public class UDPClient : ConnectBase
{
    private UDPSocket _socket;
    private SocketEventDispatcher _dispatcher;
    private UDPPacketSender _packetSender;
    protected string _ip = string.Empty;
    protected int _port = -1;

    public string IP
    {
        get { return _ip; }
    }

    public int Port
    {
        get { return _port; }
    }

    public void InitClient()
    {
        _dispatcher = new SocketEventDispatcher(getServerMessage, false);
        _socket = new UDPSocket();
        _socket.SocketMessageReceivedFromServer += onReceiveMessageFromServer;
        _packetSender = new UDPPacketSender();
        _packetSender.Init(_socket);
    }

    public void BindToSever(string ip, int port)
    {
        _ip = ip;
        _port = port;
        // Subscribed before Bind, because Bind raises the event before it returns.
        _socket.CreateConnectCompleted += onCreateConnectionComplete;
        _socket.Bind(_ip, _port);
    }

    public void Update()
    {
        _dispatcher.IncomingData();
        _packetSender.PacketPending();
    }

    public override void SendMsg(object msgObject)
    {
        // An object whose ToString is not a key built by MessageHelper.Init gets -1, which the
        // ushort cast turns into 65535.
        int msgID = Singleton<MessageHelper>.Instance.GetID(msgObject.ToString());
        string name = Singleton<MessageHelper>.Instance.GetName(msgID);
        byte[] data = Singleton<UDPPacketBuilder>.Instance.Getpack(msgObject, (ushort)msgID);
        _packetSender.SendRequir(data, msgID);
    }

    public void Close()
    {
        _socket.Close();
    }

    private void onCreateConnectionComplete(CreateConnectionAsyncArgs e)
    {
        _socket.CreateConnectCompleted -= onCreateConnectionComplete;
    }

    private void onReceiveMessageFromServer(SocketMessageReceivedFromServer e)
    {
        _dispatcher.AddData(e.Message, e.BytesTransferred);
    }

    private void getServerMessage(byte[] data)
    {
        Singleton<UDPPacketParser>.Instance.ParseMsg(data);
    }

    public void OnApplicationQuit()
    {
        Close();
    }
}
