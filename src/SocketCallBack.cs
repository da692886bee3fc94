/// <summary>
/// Forwards each byte array to the subscribers of the callback event, doing nothing when there are
/// none.
/// </summary>
public class SocketCallBack {
    public event Callback callback;

    public delegate void Callback(byte[] data);

    public void SendMessage(byte[] data) {
        if (callback != null) {
            callback(data);
        }
    }
}
