/// <summary>
/// Implements IProcessCMD by forwarding each incoming byte array, as received, to the
/// SocketCallBack given at construction.
/// </summary>
public class CMDProcess : IProcessCMD
{
    private const int packetMaxLength = 665536;
    SocketCallBack mCallback;

    public CMDProcess(SocketCallBack Callback)
    {
        this.mCallback = Callback;
    }

    public override void IncomingData(byte[] data, int actualSize)
    {
        mCallback.SendMessage(data);
    }
}
