/*
 * Hands UDP packets to a socket set by Init. SendRequir sends at once; PacketPending takes at most
 * one packet from its queue per call and sends it.
 */
using System.Collections.Generic;

public class UDPPacketSender
{
    public class RequestRawData
    {
        public byte[] Data;

        public int MsgID;

        public RequestRawData(byte[] data, int msgID)
        {
            Data = data;
            MsgID = msgID;
        }
    }

    private SocketBase _socket;
    private Queue<RequestRawData> _requstQueue = new Queue<RequestRawData>();

    public void Init(SocketBase socket)
    {
        _socket = socket;
    }

    public void PacketPending()
    {
        if (_requstQueue.Count > 0)
        {
            // One packet per call, so a backlog drains one per Update.
            RequestRawData requestRawData = _requstQueue.Dequeue();
            _socket.SendMessageToServer(requestRawData.Data);
        }
    }

    public void SendRequir(byte[] data, int msgID)
    {
        _socket.SendMessageToServer(data);
    }
}
