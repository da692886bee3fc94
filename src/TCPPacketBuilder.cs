
/// <summary>
/// 包的构造器
/// </summary>

    public class TCPPacketBuilder : Singleton<TCPPacketBuilder>
    {
        /// <summary>
        /// Sequence counter shared by all packets from this builder; Getpack increments it before
        /// writing, so the first packet carries 2.
        /// </summary>
        int env = 1;
        public TCPPacketBuilder() { }

        /// <summary>  
        /// 客户端要发送的包，两种生成方法：第一种直接是封装；第二种通过发送的结构提交 
        /// </summary>  
        /// <param name="protobufObject">数据</param>
        /// <param name="msgID">协议ID，用来序列化具体的数据</param>  
        public byte[] Getpack(object protobufObject ,ushort msgID)
        {
            ushort mark = 1;
            ushort len = 0;
            env++;

            if (protobufObject != null)
            {
                int writeIndex = 0;
                byte[] bData = NetCore.ProtobufUtility.Serialize(protobufObject);
                // The header is 10 bytes: UInt16 total length, UInt16 message ID, UInt16 flag and
                // Int32 sequence. A 20-byte body gives len 30, which is written first so the
                // reader knows the packet size.
                len = (ushort)(bData.Length + 2 + 2 + 2 + 4);
                byte[] packet = new byte[len];
                ByteHelper.WriteUInt16(ref packet, ref writeIndex, len);
                ByteHelper.WriteUInt16(ref packet, ref writeIndex, msgID);
                ByteHelper.WriteUInt16(ref packet, ref writeIndex, mark);
                ByteHelper.WriteInt32(ref packet, ref writeIndex, env);
                ByteHelper.WriteBytes(ref packet, ref writeIndex, bData, bData.Length);

                return packet;
            }

            // A null message object gives null, though the sequence counter has still advanced.
            return null;
        }        
    }
