/// <summary>
/// Reads the 2-byte length and 2-byte id from a received packet and takes every byte after those
/// four as the body. It deserializes the body as the type registered for the id's name and raises
/// it through Messenger&lt;object&gt; under that name.
/// </summary>
public class UDPPacketParser : Singleton<UDPPacketParser>
{
    public UDPPacketParser()
    {
    }

    public void ParseMsg(byte[] data)
    {
        int offset = 0;
        ushort len = ByteHelper.ReadUInt16(data, offset);
        offset += 2;
        ushort msgID = ByteHelper.ReadUInt16(data, offset);
        offset += 2;
        int count = data.Length - 4;
        byte[] objData = ByteHelper.ReadBytes(data, offset, count);
        string name = Singleton<MessageHelper>.Instance.GetName(msgID);
        SendMessage(name, objData);
    }

    private void SendMessage(string name, byte[] objData)
    {
        object msgObject = NetCore.ProtobufUtility.Deserialize(objData, name);
        Messenger<object>.Invoke(name, msgObject);
    }
}
