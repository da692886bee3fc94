/*
 * Event data holding a single public flag, connnectionOk, given at construction.
 */
using System;

public class UdpConnectionAsyncArgs_Obsolete : EventArgs
{
    public bool connnectionOk;

    public UdpConnectionAsyncArgs_Obsolete(bool connnectionOk)
    {
        this.connnectionOk = connnectionOk;
    }
}
