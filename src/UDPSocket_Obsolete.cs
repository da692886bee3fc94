/*
 * Blocking UDP socket whose receive thread copies each datagram byte by byte into a 1024-byte
 * ring; Read, called from another thread, takes one length-prefixed message out of it. The thread
 * moves only end_write_index and Read moves only start_read_index. Connect starts the thread,
 * InitServerEP must set the destination before SendMsg, and SocketQuit stops the thread and closes
 * the socket.
 */
using System;
using System.Net;
using UnityEngine;
using System.Net.Sockets;
using System.Threading;

public class UDPSocket_Obsolete
{
    private Socket socket;

    public const int bufferSize = 1024;
    public int receiveLen;
    byte[] bufferData;
    byte[] readBuffer;
    int i;
    int readi;
    int start_write_index;
    int end_write_index;
    int start_read_index;
    // As long as the ring, so every message that Read accepts arrives whole.
    int readBufferSize = bufferSize;
    int min_read = 1024;

    IPEndPoint ipEnd;
    EndPoint serverEP;
    public Thread connectThread;

    public Callback callRecive;

    public void Connect(string serverAddress, int port)
    {
        if (socket != null)
            return;

        socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
        IPEndPoint localEP = new IPEndPoint(IPAddress.Any, 0);
        serverEP = localEP;
        socket.Bind(serverEP);

        bufferData = new byte[bufferSize];
        readBuffer = new byte[readBufferSize];
        // The thread is not set as background, so it keeps the process alive until SocketQuit.
        connectThread = new Thread(new ThreadStart(SocketReceive));
        connectThread.Start();
    }

    public void InitServerEP(string serverAddress, int port)
    {
        ipEnd = new IPEndPoint(IPAddress.Parse(serverAddress), port);
    }

    void SocketReceive()
    {
        while (true)
        {
            receiveLen = socket.Receive(readBuffer);
            if (receiveLen > 0)
            {
                i = 0;
                while (i < receiveLen)
                {
                    bufferData[end_write_index] = readBuffer[i];
                    end_write_index += 1;
                    // The write index wraps to 0 at 1024.
                    end_write_index = end_write_index >= bufferSize ? 0 : end_write_index;
                    i += 1;
                }
            }
        }
    }

    public void SendMsg(byte[] data)
    {
        if (socket == null)
        {
            return;
        }
        socket.SendTo(data, data.Length, SocketFlags.None, ipEnd);
    }

    public byte[] Read()
    {
        if (start_read_index == end_write_index)
            return null;

        // Snapshots the write index so bytes arriving during this call are left for the next one.
        int write_index = end_write_index;
        int read_start = start_read_index;
        // A read index of 1000 and a write index of 20 give 1024 - 1000 + 20 = 44 bytes.
        int available = write_index >= read_start ? write_index - read_start : bufferSize - read_start + write_index;
        if (available < 2)
            return null;

        byte[] lenArray = new byte[2];
        readi = 0;
        while (readi < 2)
        {
            lenArray[readi] = bufferData[start_read_index];
            start_read_index += 1;
            start_read_index = start_read_index >= bufferSize ? 0 : start_read_index;
            readi += 1;
        }

        short totalLen = BitConverter.ToInt16(lenArray, 0);
        // The prefix counts its own two bytes, so a prefix of 14 leaves 12 bytes of id and body.
        totalLen -= 2;
        available -= 2;
        if (totalLen < 0 || totalLen > bufferSize - 2)
        {
            // An impossible length discards everything written up to the snapshot.
            start_read_index = write_index;
            return null;
        }

        if (totalLen > available)
        {
            // With too few bytes so far, rewinds to before the prefix so the next call tries
            // again.
            start_read_index = read_start;
            return null;
        }

        byte[] tempData = new byte[totalLen];
        readi = 0;
        while (readi < totalLen)
        {
            tempData[readi] = bufferData[start_read_index];
            start_read_index += 1;
            start_read_index = start_read_index >= bufferSize ? 0 : start_read_index;
            readi += 1;
        }

        return tempData;
    }

    public void SocketQuit()
    {
        if (connectThread != null)
        {
            connectThread.Interrupt();
            connectThread.Abort();
        }

        if (socket != null)
        {
            socket.Close();
            socket = null;
        }
    }
}
