/// <summary>
/// Frames a message as a 2-byte total length, a 2-byte id and the serialized body, with the length
/// counting the four header bytes too: a 20-byte body gives 24. A null object yields null.
/// </summary>
public class UDPPacketBuilder : Singleton<UDPPacketBuilder>
{
    public UDPPacketBuilder()
    {
    }

    public byte[] Getpack(object protobufObject, ushort msgID)
    {
        ushort len = 0;
        if (protobufObject != null)
        {
            byte[] body = NetCore.ProtobufUtility.Serialize(protobufObject);
            len = (ushort)(body.Length + 2 + 2);
            byte[] packet = new byte[len];
            int offset = 0;
            ByteHelper.WriteUInt16(ref packet, ref offset, len);
            ByteHelper.WriteUInt16(ref packet, ref offset, msgID);
            ByteHelper.WriteBytes(ref packet, ref offset, body, body.Length);
            return packet;
        }

        return null;
    }
}
