// Stand-in for the game's server: matchmaking into six-seat rooms that bots fill, and each room's
// frame service (every seat's input gathered into numbered frames at the room's fps).
using System;
using System.Collections.Generic;
using System.Net;
using netprotocol;

/// <summary>
/// One seat of a room. Account is null for a bot; a bot's input is always 0, since every client
/// runs the bots itself.
/// </summary>
public class Seat
{
    public tPlayer Player;
    public ServerAccount Account;
    public EndPoint EndPoint;
    public bool Loaded;
    public bool Finished;
    public double LastHeard;
    public readonly Queue<int> Inputs = new Queue<int>();

    public bool IsHuman
    {
        get { return Account != null; }
    }
}

/// <summary>
/// A room: seats fill while it is open, then it waits for every human's handshake, then it makes a
/// frame every 1/Fps seconds until its humans finish or go silent.
/// </summary>
public class Room
{
    /// <summary>
    /// Inputs kept per seat between two frames; older ones are dropped first.
    /// </summary>
    private const int MaxQueuedInputs = 4;

    public int RoomId;
    public int Kconn;
    public int Fps = GameData.Fps;
    public int FrameRedundance = GameData.FrameRedundance;
    public readonly List<Seat> Seats = new List<Seat>();
    public readonly HashSet<int> UsedNames = new HashSet<int>();

    public double OpenedAt;
    public double FullAt;
    public bool Full;
    public bool Started;
    public double StartedAt;
    public bool Closed;
    public double NextTick;

    /// <summary>
    /// Every frame made so far; Frames[i] has frame_sn i + 1.
    /// </summary>
    public readonly List<tFrame> Frames = new List<tFrame>();

    public IEnumerable<Seat> Humans
    {
        get
        {
            foreach (Seat seat in Seats)
            {
                if (seat.IsHuman)
                {
                    yield return seat;
                }
            }
        }
    }

    /// <summary>
    /// The seat of a 1-based index if it is a human's, else null.
    /// </summary>
    public Seat HumanSeat(int index)
    {
        if (index < 1 || index > Seats.Count || !Seats[index - 1].IsHuman)
        {
            return null;
        }
        return Seats[index - 1];
    }

    public Seat SeatAt(EndPoint endPoint)
    {
        foreach (Seat seat in Humans)
        {
            if (seat.EndPoint != null && seat.EndPoint.Equals(endPoint))
            {
                return seat;
            }
        }
        return null;
    }

    public bool AllHumansLoaded()
    {
        foreach (Seat seat in Humans)
        {
            if (!seat.Loaded)
            {
                return false;
            }
        }
        return true;
    }

    public bool AllHumansFinished()
    {
        foreach (Seat seat in Humans)
        {
            if (!seat.Finished)
            {
                return false;
            }
        }
        return true;
    }

    public double LastHeardFromHumans()
    {
        double last = StartedAt;
        foreach (Seat seat in Humans)
        {
            last = Math.Max(last, seat.LastHeard);
        }
        return last;
    }

    public void AddInput(Seat seat, int input)
    {
        seat.Inputs.Enqueue(input & 0xff);
        while (seat.Inputs.Count > MaxQueuedInputs)
        {
            seat.Inputs.Dequeue();
        }
    }

    /// <summary>
    /// Makes the next frame from one queued input per seat: seats 1-4 go to player_input_14 and
    /// seats 5-8 to player_input_58, a byte each, the lowest byte for the lowest seat.
    /// </summary>
    public tFrame MakeFrame()
    {
        int input14 = 0;
        int input58 = 0;
        for (int i = 0; i < Seats.Count; i++)
        {
            Seat seat = Seats[i];
            int input = seat.Inputs.Count > 0 ? seat.Inputs.Dequeue() : 0;
            if (i < 4)
            {
                input14 |= input << (8 * i);
            }
            else
            {
                input58 |= input << (8 * (i - 4));
            }
        }

        tFrame frame = new tFrame();
        frame.frame_sn = Frames.Count + 1;
        frame.player_input_14 = input14;
        frame.player_input_58 = input58;
        Frames.Add(frame);
        return frame;
    }

    /// <summary>
    /// The newest frame and up to FrameRedundance frames before it, the newest first, as the
    /// client's FrameBuffer reads them.
    /// </summary>
    public Room_FrameDataToC RecentFrames()
    {
        Room_FrameDataToC data = new Room_FrameDataToC();
        for (int sn = Frames.Count; sn >= 1 && sn > Frames.Count - 1 - FrameRedundance; sn--)
        {
            data.frame_list.Add(Frames[sn - 1]);
        }
        return data;
    }

    /// <summary>
    /// Frames first to last (at most maxCount of them, from first on), the newest first so that the
    /// list ends with first. An impossible range gives an empty list.
    /// </summary>
    public Room_PollFrameToC PollFrames(int first, int last, int maxCount)
    {
        Room_PollFrameToC data = new Room_PollFrameToC();
        last = Math.Min(last, Frames.Count);
        last = Math.Min(last, first + maxCount - 1);
        if (first < 1 || last < first)
        {
            return data;
        }
        for (int sn = last; sn >= first; sn--)
        {
            data.frame_list.Add(Frames[sn - 1]);
        }
        return data;
    }
}

/// <summary>
/// Puts players who ask for a match into the open room; a bot takes a free seat every
/// BotJoinSeconds, and a room with every seat taken is matched. Rooms are found by their key
/// (kconn) for UDP and by their id for frame polls.
/// </summary>
public class Matchmaker
{
    private readonly Random _random = new Random();
    private readonly Dictionary<int, Room> _byKconn = new Dictionary<int, Room>();
    private readonly Dictionary<int, Room> _byId = new Dictionary<int, Room>();
    private Room _open;
    private int _nextRoomId = 1;

    public IEnumerable<Room> Rooms
    {
        get { return new List<Room>(_byKconn.Values); }
    }

    public Room FindByKconn(int kconn)
    {
        Room room;
        _byKconn.TryGetValue(kconn, out room);
        return room;
    }

    public Room FindById(int roomId)
    {
        Room room;
        _byId.TryGetValue(roomId, out room);
        return room;
    }

    /// <summary>
    /// Seats the account in the open room with the hero it chose (its first hero if it owns no such
    /// hero), in that hero's skin unless it names one.
    /// </summary>
    public void Join(ServerAccount account, int tid, int skin, double now)
    {
        Advance(now);
        Leave(account);

        tRole role;
        if (!account.Roles.TryGetValue(tid, out role))
        {
            foreach (tRole first in account.Roles.Values)
            {
                role = first;
                break;
            }
        }

        if (_open == null)
        {
            _open = new Room();
            _open.RoomId = _nextRoomId++;
            _open.OpenedAt = now;
        }

        Seat seat = new Seat();
        seat.Account = account;
        seat.Player = new tPlayer();
        seat.Player.pid = account.User.pid;
        seat.Player.nickname = account.User.nickname;
        seat.Player.tid = role.tid;
        seat.Player.lv = role.lv;
        seat.Player.skin = skin != 0 ? skin : role.skin;
        _open.Seats.Add(seat);
        account.MatchRoom = _open;
        SealIfFull(now);
    }

    /// <summary>
    /// Takes the account's seat back if its room is still filling.
    /// </summary>
    public void Leave(ServerAccount account)
    {
        if (_open != null && account.MatchRoom == _open)
        {
            _open.Seats.RemoveAll(delegate (Seat seat) { return seat.Account == account; });
        }
        account.MatchRoom = null;
    }

    /// <summary>
    /// Seats the bots that are due in the open room.
    /// </summary>
    public void Advance(double now)
    {
        if (_open == null)
        {
            return;
        }
        if (_open.Seats.Count == 0)
        {
            _open = null;
            return;
        }
        int botsDue = (int)Math.Floor((now - _open.OpenedAt) / GameData.BotJoinSeconds);
        int botsIn = 0;
        foreach (Seat seat in _open.Seats)
        {
            if (!seat.IsHuman)
            {
                botsIn++;
            }
        }
        while (botsIn < botsDue && _open.Seats.Count < GameData.SeatCount)
        {
            _open.Seats.Add(MakeBot(_open));
            botsIn++;
        }
        SealIfFull(now);
    }

    /// <summary>
    /// Status 1 with the seats so far while the room fills, 0 with the whole room once matched, 2
    /// when the account is in no room.
    /// </summary>
    public MultiGame_GetMatchResultToC Result(ServerAccount account, string ip, int tcpPort, int udpPort, double now)
    {
        Advance(now);
        MultiGame_GetMatchResultToC result = new MultiGame_GetMatchResultToC();
        Room room = account.MatchRoom;
        if (room == null || room.Closed)
        {
            result.status = 2;
            return result;
        }

        foreach (Seat seat in room.Seats)
        {
            result.group.Add(seat.Player);
        }
        if (!room.Full)
        {
            result.status = 1;
            double fullAt = room.OpenedAt + (GameData.SeatCount - CountHumans(room)) * GameData.BotJoinSeconds;
            result.countdown = Math.Max(0, (int)Math.Ceiling(fullAt - now));
            return result;
        }

        result.status = 0;
        result.ip = ip;
        result.tcp_port = tcpPort;
        result.udp_port = udpPort;
        result.kconn = room.Kconn;
        result.fps = room.Fps;
        result.countdown = 0;
        result.frame_redundance = room.FrameRedundance;
        result.winner_money = GameData.WinnerMoney;
        result.loser_money = GameData.LoserMoney;
        result.mvp_money = GameData.MvpMoney;
        result.winner_exp = GameData.WinnerExp;
        result.loser_exp = GameData.LoserExp;
        result.room_id = room.RoomId;
        return result;
    }

    public void Close(Room room)
    {
        room.Closed = true;
        _byKconn.Remove(room.Kconn);
        _byId.Remove(room.RoomId);
    }

    private void SealIfFull(double now)
    {
        if (_open == null || _open.Seats.Count < GameData.SeatCount)
        {
            return;
        }
        Room room = _open;
        _open = null;
        do
        {
            room.Kconn = _random.Next(1, int.MaxValue);
        }
        while (_byKconn.ContainsKey(room.Kconn));
        room.Full = true;
        room.FullAt = now;
        _byKconn[room.Kconn] = room;
        _byId[room.RoomId] = room;
        Server.Log("room {0} matched: kconn {1}, {2} human(s)", room.RoomId, room.Kconn, CountHumans(room));
    }

    private Seat MakeBot(Room room)
    {
        int nameId;
        do
        {
            nameId = _random.Next(1, GameData.RandomNameCount + 1);
        }
        while (room.UsedNames.Contains(nameId) && room.UsedNames.Count < GameData.RandomNameCount);
        room.UsedNames.Add(nameId);

        int tid = GameData.HeroIds[_random.Next(GameData.HeroIds.Length)];
        Seat seat = new Seat();
        seat.Player = new tPlayer();
        seat.Player.pid = string.Empty;
        seat.Player.nickname = nameId.ToString(System.Globalization.CultureInfo.InvariantCulture);
        seat.Player.tid = tid;
        seat.Player.lv = 1;
        seat.Player.skin = GameData.FirstSkinOf(tid);
        return seat;
    }

    private static int CountHumans(Room room)
    {
        int count = 0;
        foreach (Seat seat in room.Seats)
        {
            if (seat.IsHuman)
            {
                count++;
            }
        }
        return count;
    }
}
