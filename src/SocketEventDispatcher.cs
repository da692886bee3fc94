/*
 * Buffers incoming socket bytes as packets in a queue and later hands each queued packet to the
 * processer delegate. AddData is the producer: in splicing mode it joins reads and cuts out
 * complete length-prefixed packets, and otherwise each read becomes one entry. IncomingData is the
 * consumer, so the processer runs wherever IncomingData is called rather than inside AddData.
 */
using System;
using System.Collections.Generic;
using PlayerPrefs = UnityEngine.PlayerPrefs;

public class SocketEventDispatcher
{
    public struct SocketData
    {
        public byte[] Data;
        public int ActualSize;
    }

    private List<byte> _curData = new List<byte>();
    private Action<byte[]> _processer;
    private bool _splicingPacket;
    private SafeQueue<SocketData> _queue = new SafeQueue<SocketData>();
    public SocketEventDispatcher(Action<byte[]> processer, bool splicingPacket)
    {
        this._processer = processer;
        this._splicingPacket = splicingPacket;
    }
    public void IncomingData()
    {
        // Drains every packet queued so far, in arrival order.
        while (_queue.Count > 0)
        {
            SocketData info = _queue.Dequeue();
            this._processer(info.Data);
        }
    }
    public void AddData(byte[] data, int actualSize)
    {
        if (this._splicingPacket)
        {
            // Only the first actualSize bytes are valid, and they are appended to any partial
            // packet left from earlier reads. Packets are cut while any buffered bytes are left.
            _curData.AddRange(ByteHelper.ReadBytes(data, 0, actualSize));
            while (_curData.Count > 0)
            {
                int processSize = this.processData(_curData.ToArray());
                // Zero means no full packet is buffered yet; the leftover bytes stay in _curData
                // until the next read completes them.
                if (processSize == 0)
                {
                    break;
                }
                _curData.RemoveRange(0, processSize);
            }
        }
        else
        {
            SocketData info = new SocketData();
            info.ActualSize = actualSize;
            info.Data = ByteHelper.ReadBytes(data, 0, actualSize);
            this._queue.Enqueue(info);
        }
    }
    public void Clean()
    {
        // Drops queued packets and any partial bytes, so no leftover fragment is spliced onto the
        // next read.
        this._queue.Clear();
        this._curData.Clear();
    }
    private int processData(byte[] data)
    {
        // More than two bytes are needed, so a buffer of exactly two bytes waits for more data.
        if (data.Length > 2)
        {
            // The two-byte prefix gives the whole packet's length including itself, so the prefix
            // is queued along with the body. Example: 14 buffered bytes whose prefix reads 10
            // queue bytes 0–9, return 10 and leave 4 bytes for the next pass.
            UInt16 size = ByteHelper.ReadUInt16(data, 0);
            if (data.Length >= size)
            {
                SocketData info = new SocketData();
                info.ActualSize = size;
                info.Data = ByteHelper.ReadBytes(data, 0, size);
                _queue.Enqueue(info);

                return size;
            }
            return 0;
        }
        return 0;
    }
}
