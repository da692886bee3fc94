// Stand-in for the game's server: the client's framing, read and written in machine byte order as
// the client's ByteHelper does.
//   TCP: [u16 len, header included][u16 msgId][u16 mark][i32 env] + protobuf body
//   UDP: [u16 len][u16 msgId] + protobuf body, one message per datagram
using System;
using System.Net.Sockets;
using netprotocol;

/// <summary>
/// Packs and unpacks messages. A request's class is "netprotocol.&lt;MessageId name&gt;ToS" and a
/// reply's "&lt;name&gt;ToC", as the client names them.
/// </summary>
public static class Wire
{
    public const int TcpHeaderSize = 2 + 2 + 2 + 4;
    public const int UdpHeaderSize = 2 + 2;

    /// <summary>
    /// The client reads a datagram into a 1024-byte buffer.
    /// </summary>
    public const int MaxUdpPacket = 1024;

    /// <summary>
    /// Mark of a packet that answers a request: the client sends 1, and takes anything else as a
    /// reply.
    /// </summary>
    public const ushort ReplyMark = 0;

    private static readonly ProtobufUtility _protobuf = new ProtobufUtility();

    public static string NameOf(ushort msgId)
    {
        if (!Enum.IsDefined(typeof(MessageId), (int)msgId))
        {
            return null;
        }
        return ((MessageId)msgId).ToString();
    }

    /// <summary>
    /// The request of this id decoded from body, or null when the id names no request class.
    /// </summary>
    public static object DecodeRequest(ushort msgId, byte[] body)
    {
        string name = NameOf(msgId);
        if (name == null)
        {
            return null;
        }
        try
        {
            _protobuf.GetTypeByName(name + "ToS");
        }
        catch (System.Collections.Generic.KeyNotFoundException)
        {
            return null;
        }
        return _protobuf.Deserialize(body, name + "ToS");
    }

    public static byte[] TcpPack(ushort msgId, ushort mark, int env, object body)
    {
        byte[] data = _protobuf.Serialize(body);
        int len = data.Length + TcpHeaderSize;
        if (len > ushort.MaxValue)
        {
            throw new InvalidOperationException("TCP packet too long: " + len);
        }
        byte[] packet = new byte[len];
        int index = 0;
        ByteHelper.WriteUInt16(ref packet, ref index, (ushort)len);
        ByteHelper.WriteUInt16(ref packet, ref index, msgId);
        ByteHelper.WriteUInt16(ref packet, ref index, mark);
        ByteHelper.WriteInt32(ref packet, ref index, env);
        ByteHelper.WriteBytes(ref packet, ref index, data, data.Length);
        return packet;
    }

    public static byte[] UdpPack(ushort msgId, object body)
    {
        byte[] data = _protobuf.Serialize(body);
        int len = data.Length + UdpHeaderSize;
        byte[] packet = new byte[len];
        int index = 0;
        ByteHelper.WriteUInt16(ref packet, ref index, (ushort)len);
        ByteHelper.WriteUInt16(ref packet, ref index, msgId);
        ByteHelper.WriteBytes(ref packet, ref index, data, data.Length);
        return packet;
    }
}

/// <summary>
/// One TCP connection: the touchdog ask, the game connection or a frame poll. Sends are whole
/// packets, one at a time.
/// </summary>
public class TcpPeer
{
    private readonly Socket _socket;
    private readonly object _sendLock = new object();

    public readonly int Id;

    /// <summary>
    /// The account logged in on this connection, or null.
    /// </summary>
    public ServerAccount Account;

    public TcpPeer(int id, Socket socket)
    {
        Id = id;
        _socket = socket;
    }

    public Socket Socket
    {
        get { return _socket; }
    }

    /// <summary>
    /// Sends a reply to a request: same message id, mark 0, the request's env echoed.
    /// </summary>
    public void Reply(MessageId msgId, int env, object body)
    {
        byte[] packet = Wire.TcpPack((ushort)msgId, Wire.ReplyMark, env, body);
        lock (_sendLock)
        {
            try
            {
                int sent = 0;
                while (sent < packet.Length)
                {
                    sent += _socket.Send(packet, sent, packet.Length - sent, SocketFlags.None);
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }
    }

    public void Close()
    {
        try
        {
            _socket.Shutdown(SocketShutdown.Both);
        }
        catch (SocketException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
        _socket.Close();
    }
}
