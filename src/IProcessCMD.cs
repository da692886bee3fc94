/// <summary>
/// Base type for handlers that receive a byte buffer and its count of valid bytes.
/// </summary>
public abstract class IProcessCMD
{
    public abstract void IncomingData(byte[] data, int actualSize);
}
