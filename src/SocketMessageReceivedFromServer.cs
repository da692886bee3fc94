/// <summary>
/// Pairs a received byte array with its count of transferred bytes; only the count can be changed
/// after construction.
/// </summary>
public struct SocketMessageReceivedFromServer {
    public SocketMessageReceivedFromServer(byte[] data, int dataSize) {
        this.Message = data;
        this.BytesTransferred = dataSize;
    }

    public byte[] Message { get; private set; }

    public int BytesTransferred { get; set; }
}
