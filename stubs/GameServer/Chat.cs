// Stand-in for the game's server: chat channels. AllocateChat (TCP) gives an account a channel;
// the client then shakes hands with it over UDP, and every line sent is relayed to its members.
using System.Collections.Generic;
using System.Net;

/// <summary>
/// A member of a channel, known by the UDP address its handshake came from.
/// </summary>
public class ChatMember
{
    public string Pid;
    public string Nickname;
    public EndPoint EndPoint;
}

/// <summary>
/// One chat channel: the pids it was given to, and the members that have shaken hands.
/// </summary>
public class ChatChannel
{
    public int Conn;
    public readonly HashSet<string> Allocated = new HashSet<string>();
    public readonly Dictionary<string, ChatMember> Members = new Dictionary<string, ChatMember>();

    public ChatMember MemberAt(EndPoint endPoint)
    {
        foreach (ChatMember member in Members.Values)
        {
            if (member.EndPoint.Equals(endPoint))
            {
                return member;
            }
        }
        return null;
    }
}

/// <summary>
/// All channels; a channel holds at most Capacity accounts, and a new one opens when all are full.
/// </summary>
public class ChatRooms
{
    public const int Capacity = 50;

    private readonly Dictionary<int, ChatChannel> _channels = new Dictionary<int, ChatChannel>();
    private int _nextConn = 1;

    public ChatChannel Find(int conn)
    {
        ChatChannel channel;
        _channels.TryGetValue(conn, out channel);
        return channel;
    }

    /// <summary>
    /// The channel already given to this pid, else the first one with room, else a new one.
    /// </summary>
    public ChatChannel Allocate(string pid)
    {
        foreach (ChatChannel channel in _channels.Values)
        {
            if (channel.Allocated.Contains(pid))
            {
                return channel;
            }
        }
        foreach (ChatChannel channel in _channels.Values)
        {
            if (channel.Allocated.Count < Capacity)
            {
                channel.Allocated.Add(pid);
                return channel;
            }
        }
        ChatChannel opened = new ChatChannel();
        opened.Conn = _nextConn++;
        opened.Allocated.Add(pid);
        _channels[opened.Conn] = opened;
        return opened;
    }

    /// <summary>
    /// Takes the pid out of every channel; an empty channel is closed.
    /// </summary>
    public void Remove(string pid)
    {
        foreach (ChatChannel channel in new List<ChatChannel>(_channels.Values))
        {
            channel.Allocated.Remove(pid);
            channel.Members.Remove(pid);
            if (channel.Allocated.Count == 0)
            {
                _channels.Remove(channel.Conn);
            }
        }
    }
}
