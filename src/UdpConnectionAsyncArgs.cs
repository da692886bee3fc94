/*
 * Event data holding a single public flag, connnectionOk, given at construction.
 */
using System;

public class UdpConnectionAsyncArgs : EventArgs
{
    public bool connnectionOk;

    public UdpConnectionAsyncArgs(bool connnectionOk)
    {
        this.connnectionOk = connnectionOk;
    }
}
