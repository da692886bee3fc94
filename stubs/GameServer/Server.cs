// Stand-in for the game's server: its sockets and the answer to each message the client sends.
// One TCP port serves the touchdog ask, the game connection and frame polls; one UDP port serves
// the rooms' frames and the chat channels. All state is guarded by one lock.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using netprotocol;

public class Server
{
    /// <summary>
    /// A room that has not started this long after it was matched starts with the humans that
    /// have loaded; with none loaded it closes after twice this.
    /// </summary>
    private const double StartTimeout = 20;

    /// <summary>
    /// A started room closes when no human has sent anything for this long.
    /// </summary>
    private const double SilenceTimeout = 30;

    private const int MaxPollFrames = 1000;
    private const int RankListCount = 50;
    private const int MaxNicknameLength = 16;

    private readonly object _sync = new object();
    private readonly string _ip;
    private readonly Stopwatch _clock = Stopwatch.StartNew();
    private readonly AccountBook _accounts = new AccountBook();
    private readonly Matchmaker _matchmaker = new Matchmaker();
    private readonly ChatRooms _chat = new ChatRooms();
    private readonly List<TcpPeer> _peers = new List<TcpPeer>();
    private readonly List<string> _feedback = new List<string>();

    private Socket _listener;
    private Socket _udp;
    private Thread _acceptThread;
    private Thread _udpThread;
    private Thread _tickThread;
    private volatile bool _running;
    private int _nextPeerId = 1;

    public Server(string ip, int tcpPort, int udpPort)
    {
        _ip = ip;
        TcpPort = tcpPort;
        UdpPort = udpPort;
    }

    public int TcpPort { get; private set; }

    public int UdpPort { get; private set; }

    private double Now
    {
        get { return _clock.Elapsed.TotalSeconds; }
    }

    /// <summary>
    /// Binds both ports (0 takes a free one) and starts the accept, UDP and frame threads.
    /// </summary>
    public void Start()
    {
        IPAddress address = IPAddress.Parse(_ip);
        _listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        _listener.Bind(new IPEndPoint(address, TcpPort));
        _listener.Listen(64);
        TcpPort = ((IPEndPoint)_listener.LocalEndPoint).Port;

        _udp = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
        _udp.Bind(new IPEndPoint(address, UdpPort));
        UdpPort = ((IPEndPoint)_udp.LocalEndPoint).Port;

        _running = true;
        _acceptThread = StartThread(AcceptLoop, "accept");
        _udpThread = StartThread(UdpLoop, "udp");
        _tickThread = StartThread(TickLoop, "tick");
    }

    public void Stop()
    {
        _running = false;
        _listener.Close();
        _udp.Close();
        lock (_sync)
        {
            foreach (TcpPeer peer in _peers)
            {
                peer.Close();
            }
            _peers.Clear();
        }
        _acceptThread.Join(1000);
        _udpThread.Join(1000);
        _tickThread.Join(1000);
    }

    private static Thread StartThread(ThreadStart body, string name)
    {
        Thread thread = new Thread(body);
        thread.Name = name;
        thread.IsBackground = true;
        thread.Start();
        return thread;
    }

    public static void Log(string format, params object[] args)
    {
        Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff ") + string.Format(format, args));
    }

    #region TCP

    private void AcceptLoop()
    {
        while (_running)
        {
            Socket socket;
            try
            {
                socket = _listener.Accept();
            }
            catch (SocketException)
            {
                continue;
            }
            catch (ObjectDisposedException)
            {
                break;
            }
            socket.NoDelay = true;
            TcpPeer peer;
            lock (_sync)
            {
                peer = new TcpPeer(_nextPeerId++, socket);
                _peers.Add(peer);
            }
            Log("tcp#{0} connected from {1}", peer.Id, socket.RemoteEndPoint);
            StartThread(delegate { ReadLoop(peer); }, "tcp#" + peer.Id);
        }
    }

    /// <summary>
    /// Reads whole packets off one connection and answers each under the lock.
    /// </summary>
    private void ReadLoop(TcpPeer peer)
    {
        byte[] head = new byte[2];
        try
        {
            while (_running && ReadExactly(peer.Socket, head, 2))
            {
                int len = ByteHelper.ReadUInt16(head, 0);
                if (len < Wire.TcpHeaderSize)
                {
                    Log("tcp#{0} bad packet length {1}", peer.Id, len);
                    break;
                }
                byte[] packet = new byte[len];
                packet[0] = head[0];
                packet[1] = head[1];
                if (!ReadExactly(peer.Socket, packet, len - 2, 2))
                {
                    break;
                }
                ushort msgId = ByteHelper.ReadUInt16(packet, 2);
                int env = ByteHelper.ReadInt32(packet, 6);
                byte[] body = ByteHelper.ReadBytes(packet, Wire.TcpHeaderSize, len - Wire.TcpHeaderSize);
                lock (_sync)
                {
                    HandleTcp(peer, msgId, env, body);
                }
            }
        }
        catch (SocketException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
        lock (_sync)
        {
            _peers.Remove(peer);
            if (peer.Account != null && peer.Account.Peer == peer)
            {
                peer.Account.Peer = null;
            }
        }
        peer.Close();
        Log("tcp#{0} closed", peer.Id);
    }

    private static bool ReadExactly(Socket socket, byte[] buffer, int count, int offset = 0)
    {
        int read = 0;
        while (read < count)
        {
            int n = socket.Receive(buffer, offset + read, count - read, SocketFlags.None);
            if (n <= 0)
            {
                return false;
            }
            read += n;
        }
        return true;
    }

    private void HandleTcp(TcpPeer peer, ushort msgId, int env, byte[] body)
    {
        object request;
        try
        {
            request = Wire.DecodeRequest(msgId, body);
        }
        catch (Exception e)
        {
            Log("tcp#{0} could not decode message {1}: {2}", peer.Id, msgId, e.Message);
            return;
        }
        if (request == null)
        {
            Log("tcp#{0} unknown message {1}", peer.Id, msgId);
            return;
        }
        Log("tcp#{0} <- {1}", peer.Id, request.GetType().Name);

        try
        {
            AnswerTcp(peer, (MessageId)msgId, env, request);
        }
        catch (Exception e)
        {
            Log("tcp#{0} failed on {1}: {2}", peer.Id, request.GetType().Name, e);
        }
    }

    private void AnswerTcp(TcpPeer peer, MessageId id, int env, object request)
    {
        // Messages that need no login.
        switch (id)
        {
            case MessageId.TouchDogHead:
                {
                    TouchDogHeadToS msg = (TouchDogHeadToS)request;
                    ServerAccount account = _accounts.FindOrCreate(msg.username);
                    TouchDogHeadToC reply = new TouchDogHeadToC();
                    reply.ip = _ip;
                    reply.port = TcpPort;
                    reply.pid = account.User.pid;
                    peer.Reply(id, env, reply);
                    return;
                }
            case MessageId.HeartBeat:
                peer.Reply(id, env, new HeartBeatToC());
                return;
            case MessageId.LoginGate:
                {
                    LoginGateToS msg = (LoginGateToS)request;
                    string pid = string.IsNullOrEmpty(msg.pid) ? msg.username : msg.pid;
                    ServerAccount account = _accounts.FindOrCreate(pid);
                    Bind(peer, account);
                    LoginGateToC reply = _accounts.Login(account);
                    Log("tcp#{0} logged in as {1} '{2}'", peer.Id, account.User.pid, account.User.nickname);
                    peer.Reply(id, env, reply);
                    return;
                }
            case MessageId.Reconnect:
                {
                    ReconnectToS msg = (ReconnectToS)request;
                    ServerAccount account = _accounts.Find(msg.pid);
                    ReconnectToC reply = new ReconnectToC();
                    reply.ok = account != null && account.SessionKconn != 0 && account.SessionKconn == msg.kconn;
                    if (reply.ok)
                    {
                        Bind(peer, account);
                    }
                    peer.Reply(id, env, reply);
                    return;
                }
            case MessageId.GetRankList:
                peer.Reply(id, env, _accounts.RankList(RankListCount));
                return;
            case MessageId.FeedbackMsg:
                {
                    FeedbackMsgToS msg = (FeedbackMsgToS)request;
                    string from = peer.Account != null ? peer.Account.User.pid : "?";
                    _feedback.Add(from + ": " + msg.title + " / " + msg.content);
                    Log("feedback #{0} from {1}: {2} / {3}", _feedback.Count, from, msg.title, msg.content);
                    peer.Reply(id, env, new FeedbackMsgToC());
                    return;
                }
            case MessageId.Room_PollFrame:
                {
                    Room_PollFrameToS msg = (Room_PollFrameToS)request;
                    Room room = _matchmaker.FindById(msg.room_id);
                    Room_PollFrameToC reply = new Room_PollFrameToC();
                    if (room != null && room.Kconn == msg.kconn)
                    {
                        reply = room.PollFrames(msg.first_frame_sn, msg.last_frame_sn, MaxPollFrames);
                    }
                    peer.Reply(id, env, reply);
                    return;
                }
            case MessageId.BuyGoods:
                peer.Reply(id, env, new BuyGoodsToC());
                return;
            case MessageId.RecordBattleData:
                peer.Reply(id, env, new RecordBattleDataToC());
                return;
            case MessageId.GetSignReward:
                peer.Reply(id, env, new GetSignRewardToC());
                return;
        }

        ServerAccount me = peer.Account;
        if (me == null)
        {
            SystemErrorToC error = new SystemErrorToC();
            error.code = 1;
            error.msg = "not logged in";
            peer.Reply(MessageId.SystemError, env, error);
            return;
        }

        switch (id)
        {
            case MessageId.SetNickname:
                {
                    SetNicknameToS msg = (SetNicknameToS)request;
                    string nickname = (msg.nickname ?? string.Empty).Trim();
                    if (nickname.Length > MaxNicknameLength)
                    {
                        nickname = nickname.Substring(0, MaxNicknameLength);
                    }
                    if (nickname.Length > 0)
                    {
                        me.User.nickname = nickname;
                    }
                    SetNicknameToC reply = new SetNicknameToC();
                    reply.nickname = me.User.nickname;
                    peer.Reply(id, env, reply);
                    return;
                }
            case MessageId.MultiGame_Match:
                {
                    MultiGame_MatchToS msg = (MultiGame_MatchToS)request;
                    _matchmaker.Join(me, msg.tid, msg.skin, Now);
                    peer.Reply(id, env, new MultiGame_MatchToC());
                    return;
                }
            case MessageId.MultiGame_GetMatchResult:
                peer.Reply(id, env, _matchmaker.Result(me, _ip, TcpPort, UdpPort, Now));
                return;
            case MessageId.MultiGame_Finish:
                peer.Reply(id, env, _accounts.FinishMatch(me, (MultiGame_FinishToS)request));
                return;
            case MessageId.UpdateMissionDaily:
                {
                    UpdateMissionDailyToS msg = (UpdateMissionDailyToS)request;
                    _accounts.SetMissionProgress(me, msg.id, msg.progress);
                    peer.Reply(id, env, new UpdateMissionDailyToC());
                    return;
                }
            case MessageId.GetDailyAward:
                {
                    GetDailyAwardToS msg = (GetDailyAwardToS)request;
                    GetDailyAwardToC reply = new GetDailyAwardToC();
                    reply.id = msg.id;
                    reply.type = msg.type;
                    reply.ok = _accounts.ClaimAward(me, msg.id, msg.type);
                    peer.Reply(id, env, reply);
                    return;
                }
            case MessageId.AllocateChat:
                {
                    ChatChannel channel = _chat.Allocate(me.User.pid);
                    AllocateChatToC reply = new AllocateChatToC();
                    reply.ip = _ip;
                    reply.port = UdpPort;
                    reply._conn = channel.Conn;
                    peer.Reply(id, env, reply);
                    return;
                }
            case MessageId.RemFromChat:
                _chat.Remove(me.User.pid);
                peer.Reply(id, env, new RemFromChatToC());
                return;
            default:
                Log("tcp#{0} {1} is not a TCP request", peer.Id, id);
                return;
        }
    }

    /// <summary>
    /// Makes the connection the account's own; an older connection of the account loses it.
    /// </summary>
    private void Bind(TcpPeer peer, ServerAccount account)
    {
        if (account.Peer != null && account.Peer != peer)
        {
            account.Peer.Account = null;
        }
        if (peer.Account != null && peer.Account != account)
        {
            peer.Account.Peer = null;
        }
        account.Peer = peer;
        peer.Account = account;
    }

    #endregion

    #region UDP

    private void UdpLoop()
    {
        byte[] buffer = new byte[65536];
        while (_running)
        {
            EndPoint from = new IPEndPoint(IPAddress.Any, 0);
            int n;
            try
            {
                n = _udp.ReceiveFrom(buffer, ref from);
            }
            catch (SocketException)
            {
                continue;
            }
            catch (ObjectDisposedException)
            {
                break;
            }
            if (n < Wire.UdpHeaderSize)
            {
                continue;
            }
            int len = Math.Min(ByteHelper.ReadUInt16(buffer, 0), n);
            ushort msgId = ByteHelper.ReadUInt16(buffer, 2);
            if (len < Wire.UdpHeaderSize)
            {
                continue;
            }
            byte[] body = ByteHelper.ReadBytes(buffer, Wire.UdpHeaderSize, len - Wire.UdpHeaderSize);
            lock (_sync)
            {
                HandleUdp(from, msgId, body);
            }
        }
    }

    private void HandleUdp(EndPoint from, ushort msgId, byte[] body)
    {
        object request;
        try
        {
            request = Wire.DecodeRequest(msgId, body);
        }
        catch (Exception e)
        {
            Log("udp {0} could not decode message {1}: {2}", from, msgId, e.Message);
            return;
        }
        if (request == null)
        {
            Log("udp {0} unknown message {1}", from, msgId);
            return;
        }
        try
        {
            AnswerUdp(from, (MessageId)msgId, request);
        }
        catch (Exception e)
        {
            Log("udp {0} failed on {1}: {2}", from, request.GetType().Name, e);
        }
    }

    private void AnswerUdp(EndPoint from, MessageId id, object request)
    {
        double now = Now;
        switch (id)
        {
            case MessageId.Room_Handshake:
                {
                    Room_HandshakeToS msg = (Room_HandshakeToS)request;
                    Room room = _matchmaker.FindByKconn(msg.kconn);
                    Seat seat = room != null ? room.HumanSeat(msg.index) : null;
                    Log("udp {0} <- Room_HandshakeToS kconn {1} seat {2} loaded {3}", from, msg.kconn, msg.index, msg.loaded);
                    if (seat != null)
                    {
                        seat.EndPoint = from;
                        seat.LastHeard = now;
                        seat.Loaded = seat.Loaded || msg.loaded;
                        if (!room.Started && room.AllHumansLoaded())
                        {
                            StartRoom(room, now);
                            return;
                        }
                    }
                    Room_HandshakeToC reply = new Room_HandshakeToC();
                    reply.start = seat != null && room.Started;
                    SendUdp(from, id, reply);
                    return;
                }
            case MessageId.Room_FrameData:
                {
                    Room_FrameDataToS msg = (Room_FrameDataToS)request;
                    Room room = _matchmaker.FindByKconn(msg.kconn);
                    Seat seat = room != null ? room.HumanSeat(msg.index) : null;
                    if (seat != null && room.Started && !seat.Finished)
                    {
                        seat.EndPoint = from;
                        seat.LastHeard = now;
                        room.AddInput(seat, msg.input);
                    }
                    return;
                }
            case MessageId.Room_Finish:
                {
                    Room_FinishToS msg = (Room_FinishToS)request;
                    Room room = _matchmaker.FindByKconn(msg.kconn);
                    Seat seat = room != null ? room.SeatAt(from) : null;
                    Log("udp {0} <- Room_FinishToS kconn {1}", from, msg.kconn);
                    if (seat != null)
                    {
                        seat.Finished = true;
                        seat.LastHeard = now;
                    }
                    SendUdp(from, id, new Room_FinishToC());
                    if (room != null && room.AllHumansFinished())
                    {
                        CloseRoom(room, "every human finished");
                    }
                    return;
                }
            case MessageId.Chat_HandShake:
                {
                    Chat_HandShakeToS msg = (Chat_HandShakeToS)request;
                    ChatChannel channel = _chat.Find(msg._conn);
                    if (channel == null || !channel.Allocated.Contains(msg.pid))
                    {
                        Log("udp {0} chat handshake refused: channel {1} was not given to {2}", from, msg._conn, msg.pid);
                        return;
                    }
                    ChatMember member = new ChatMember();
                    member.Pid = msg.pid;
                    ServerAccount account = _accounts.Find(msg.pid);
                    member.Nickname = account != null && !string.IsNullOrEmpty(account.User.nickname) ? account.User.nickname : msg.nickname;
                    member.EndPoint = from;
                    channel.Members[msg.pid] = member;
                    Log("udp {0} joined chat channel {1} as '{2}'", from, channel.Conn, member.Nickname);
                    SendUdp(from, id, new Chat_HandShakeToC());
                    return;
                }
            case MessageId.Chat_SendMsg:
                {
                    Chat_SendMsgToS msg = (Chat_SendMsgToS)request;
                    ChatChannel channel = _chat.Find(msg._conn);
                    ChatMember sender = channel != null ? channel.MemberAt(from) : null;
                    if (sender == null || sender.Pid != msg.pid)
                    {
                        Log("udp {0} chat line refused: not a member of channel {1}", from, msg._conn);
                        return;
                    }
                    Chat_RecvMsgToC line = new Chat_RecvMsgToC();
                    line.sender_name = sender.Nickname;
                    line.msg = FitChatLine(msg.msg ?? string.Empty, sender.Nickname);
                    foreach (ChatMember member in channel.Members.Values)
                    {
                        SendUdp(member.EndPoint, MessageId.Chat_RecvMsg, line);
                    }
                    SendUdp(from, id, new Chat_SendMsgToC());
                    return;
                }
            default:
                Log("udp {0} {1} is not a UDP request", from, id);
                return;
        }
    }

    /// <summary>
    /// Cuts a chat line so that its datagram fits the client's receive buffer.
    /// </summary>
    private static string FitChatLine(string text, string senderName)
    {
        Chat_RecvMsgToC probe = new Chat_RecvMsgToC();
        probe.sender_name = senderName;
        probe.msg = text;
        while (text.Length > 0 && Wire.UdpPack((ushort)MessageId.Chat_RecvMsg, probe).Length > Wire.MaxUdpPacket)
        {
            text = text.Substring(0, text.Length - 1);
            probe.msg = text;
        }
        return text;
    }

    private void SendUdp(EndPoint to, MessageId id, object body)
    {
        byte[] packet = Wire.UdpPack((ushort)id, body);
        if (packet.Length > Wire.MaxUdpPacket)
        {
            Log("udp {0} {1} too long ({2} bytes), not sent", to, id, packet.Length);
            return;
        }
        try
        {
            _udp.SendTo(packet, to);
        }
        catch (SocketException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
    }

    #endregion

    #region Rooms

    private void TickLoop()
    {
        while (_running)
        {
            lock (_sync)
            {
                Tick(Now);
            }
            Thread.Sleep(2);
        }
    }

    /// <summary>
    /// Seats the bots that are due, starts or closes rooms that waited too long, and makes the
    /// frames that are due in every started room.
    /// </summary>
    private void Tick(double now)
    {
        _matchmaker.Advance(now);
        foreach (Room room in _matchmaker.Rooms)
        {
            if (!room.Started)
            {
                bool anyLoaded = false;
                foreach (Seat seat in room.Humans)
                {
                    anyLoaded = anyLoaded || seat.Loaded;
                }
                if (anyLoaded && now - room.FullAt > StartTimeout)
                {
                    StartRoom(room, now);
                }
                else if (now - room.FullAt > 2 * StartTimeout)
                {
                    CloseRoom(room, "no human shook hands");
                }
                continue;
            }

            if (now - room.LastHeardFromHumans() > SilenceTimeout)
            {
                CloseRoom(room, "its humans went silent");
                continue;
            }

            double tick = 1.0 / room.Fps;
            if (now - room.NextTick > 1.0)
            {
                // Far behind (the process stalled): skip ahead rather than burst.
                room.NextTick = now;
            }
            while (now >= room.NextTick)
            {
                room.MakeFrame();
                Room_FrameDataToC data = room.RecentFrames();
                foreach (Seat seat in room.Humans)
                {
                    if (seat.EndPoint != null && !seat.Finished)
                    {
                        SendUdp(seat.EndPoint, MessageId.Room_FrameData, data);
                    }
                }
                room.NextTick += tick;
            }
        }
    }

    /// <summary>
    /// Tells every human that has shaken hands to start; frame 1 follows one tick later.
    /// </summary>
    private void StartRoom(Room room, double now)
    {
        room.Started = true;
        room.StartedAt = now;
        room.NextTick = now + 1.0 / room.Fps;
        Room_HandshakeToC start = new Room_HandshakeToC();
        start.start = true;
        foreach (Seat seat in room.Humans)
        {
            if (seat.EndPoint != null)
            {
                SendUdp(seat.EndPoint, MessageId.Room_Handshake, start);
            }
        }
        Log("room {0} started at {1} fps", room.RoomId, room.Fps);
    }

    private void CloseRoom(Room room, string why)
    {
        _matchmaker.Close(room);
        Log("room {0} closed after {1} frames: {2}", room.RoomId, room.Frames.Count, why);
    }

    #endregion
}
