/*
 * Event data pairing a received byte array with a byte count; only the count can be changed after
 * construction.
 */
using System;

public class UdpReceiveArgs_Obsolete : EventArgs
{
    public byte[] Message { get; private set; }

    public int BytesTransferred { get; set; }

    public UdpReceiveArgs_Obsolete(byte[] data, int dataSize)
    {
        Message = data;
        BytesTransferred = dataSize;
    }
}
