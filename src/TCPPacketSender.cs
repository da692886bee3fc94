/*
 * Orders TCP requests so that those needing a reply go out one at a time. SendRequir sends a
 * message without NeedResp at once, appends one with NeedResp to the queue, and puts Reconnect at
 * the head. PacketPending sends only the head and stamps its send time. ServerResponsed drops the
 * first entry whose id matches a reply. CheckRespValidity reports a timed-out head and marks every
 * entry unsent, so the head is sent again. Init must set the socket before anything is sent.
 */
using System;
using System.Collections.Generic;

public class TCPPacketSender
{
    public class RequestRawData : IComparable<RequestRawData>
    {
        public byte[] Data;
        public int MsgID;
        public float PendingTime;

        public RequestRawData(byte[] data, int msgID)
        {
            Data = data;
            MsgID = msgID;
            // -1 means not sent yet; PacketPending sends only a head that still holds it.
            PendingTime = -1f;
        }

        public int CompareTo(RequestRawData other)
        {
            if (MsgID != other.MsgID)
            {
                return MsgID.CompareTo(other.MsgID);
            }

            if (Data.Length != other.Data.Length)
            {
                return Data.Length.CompareTo(other.Data.Length);
            }

            // When ids and lengths are equal, any differing byte yields -1, and 0 comes only when
            // every byte matches.
            for (var i = 0; i < Data.Length; i++)
            {
                if (Data[i] != other.Data[i])
                {
                    return -1;
                }
            }

            return 0;
        }
    }

    private SocketBase _socket;

    private readonly List<RequestRawData> _requstQueue = new List<RequestRawData>();

    public RequestRawData CurHeadMsg
    {
        get
        {
            if (_requstQueue.Count > 0)
            {
                return _requstQueue[0];
            }

            return null;
        }
    }

    public void Init(SocketBase socket)
    {
        _socket = socket;
    }

    public void SendRequir(byte[] data, int msgID)
    {
        if (msgID == (int)netprotocol.MessageId.Reconnect)
        {
            // Only a Reconnect already at the head is replaced, so repeated reconnects keep a
            // single queued copy in front.
            if (_requstQueue.Count > 0 && _requstQueue[0].MsgID == (int)netprotocol.MessageId.Reconnect)
            {
                RemoveMsg(_requstQueue[0]);
            }

            _requstQueue.Insert(0, new RequestRawData(data, msgID));
        }
        else if (Singleton<NetMessage>.Instance.MsgDescDict[msgID].NeedResp)
        {
            RequestRawData requestRawData = new RequestRawData(data, msgID);
            _requstQueue.Add(requestRawData);
        }
        else
        {
            string name = Singleton<MessageHelper>.Instance.GetName(msgID);
            int sN = ByteHelper.GetSN(data);
            _socket.SendMessageToServer(data);
        }
    }

    public void PacketPending()
    {
        if (_requstQueue.Count > 0)
        {
            RequestRawData requestRawData = _requstQueue[0];
            // The head is sent once and then waits; later entries go out only after it is removed.
            if (requestRawData.PendingTime == -1f)
            {
                string name = Singleton<MessageHelper>.Instance.GetName(requestRawData.MsgID);
                int sN = ByteHelper.GetSN(requestRawData.Data);
                _socket.SendMessageToServer(requestRawData.Data);
                requestRawData.PendingTime = UnityEngine.Time.time;
            }
        }
    }

    public void ServerResponsed(int msgID)
    {
        if (!Singleton<NetMessage>.Instance.MsgDescDict[msgID].NeedResp)
        {
            return;
        }

        if (_requstQueue.Count > 0)
        {
            // Find gives null when no entry has this id, and removing null leaves the list
            // unchanged.
            RequestRawData tgt = _requstQueue.Find(delegate (RequestRawData item)
            {
                return item.MsgID == msgID;
            });

            RemoveMsg(tgt);
        }
    }

    public bool CheckRespValidity()
    {
        if (_requstQueue.Count <= 0)
        {
            return true;
        }

        RequestRawData requestRawData = _requstQueue[0];
        // With a wait of 5 and a head sent at 10.0, a check at 15.5 gives 5.5 > 5, which is a
        // timeout.
        bool result = UnityEngine.Time.time - requestRawData.PendingTime > NetCore._WAIT_SERVER_RESPONSE_TIME;
        if (result)
        {
            for (int i = 0; i < _requstQueue.Count; i++)
            {
                _requstQueue[i].PendingTime = -1f;
            }
        }

        return !result;
    }

    public void Clean()
    {
        _requstQueue.Clear();
    }

    public void RemoveMsg(RequestRawData tgt)
    {
        _requstQueue.Remove(tgt);
    }
}
