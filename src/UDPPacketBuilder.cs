public class UDPPacketBuilder : Singleton<UDPPacketBuilder>
{
    public UDPPacketBuilder()
    {
    }

    /// <summary>
    /// Builds a packet as 2-byte total length, 2-byte message ID, then body. A null object gives
    /// null.
    /// </summary>
    public byte[] Getpack(object protobufObject, ushort msgID)
    {
        ushort num = 0;
        if (protobufObject != null)
        {
            byte[] array = NetCore.ProtobufUtility.Serialize(protobufObject);
            // The total counts both 2-byte headers: a 20-byte body gives 24.
            num = (ushort)(array.Length + 2 + 2);
            byte[] array2 = new byte[num];
            int offset = 0;
            ByteHelper.WriteUInt16(ref array2, ref offset, num);
            ByteHelper.WriteUInt16(ref array2, ref offset, msgID);
            ByteHelper.WriteBytes(ref array2, ref offset, array, array.Length);
            return array2;
        }

        return null;
    }
}
