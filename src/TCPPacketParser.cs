/*
 * Decodes one received packet. It reads the 10-byte header written by TCPPacketBuilder, then
 * either records the sequence value for flag 1 or reports the ID back to the connection. The body
 * is deserialized under the name MessageHelper maps the ID to and broadcast through
 * Messenger<object> under that name, so listeners register there by protocol name.
 */
using System.Collections.Generic;

/// <summary>
/// 客户端解析数据包的类 （事件总线）
/// </summary>
    public class MsgReplyData
    {
        public int env;
    }
    
    public class TCPPacketParser : Singleton<TCPPacketParser>
    {
        /// <summary>
        /// One entry per message ID; a later flagged packet with the same ID overwrites the earlier
        /// entry.
        /// </summary>
        private static Dictionary<int, MsgReplyData> dicMsg = new Dictionary<int, MsgReplyData>();

        public TCPPacketParser() { }

        /// <summary>
        /// 解析回包协议数据
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="connect">与服务器的连接</param>
        public void ParseMsg(byte[] data, ConnectBase connect)
        {
            // 10 is the header size, and shorter input is dropped before any read. A packet with
            // len 26 yields a 16-byte body at offset 10, and bytes in data past len are ignored.
            if (data == null || data.Length < 2 + 2 + 2 + 4)
            {
                return;
            }
            int readIndex = 0;
            ushort len = ByteHelper.ReadUInt16(data, readIndex);  
            readIndex += 2;
            //消息ID
            ushort msgID = ByteHelper.ReadUInt16(data, readIndex);
            readIndex += 2;
            //是否需要回包
            ushort mark = ByteHelper.ReadUInt16(data, readIndex);
            readIndex += 2;
            //标记ID
            int env = ByteHelper.ReadInt32(data, readIndex);
            readIndex += 4;

            //包长度必须包含包头且不超过实际数据
            if (len < readIndex || len > data.Length)
            {
                return;
            }

          //是否是回包
            if (mark == 1)
            {
                MsgReplyData msgReply = new MsgReplyData();
                msgReply.env = env;
                dicMsg[msgID] = msgReply;
            }
            else
            {
                // Unflagged packets tell the connection that the server answered this ID;
                // TcpClientBase passes it on to its packet sender.
                connect.ResposeForID(msgID);
            }
            //服务器返回的协议名称
            string readName = MessageHelper.Instance.GetName(msgID);
            //服务器返回的协议长度
            int length = len - (2 + 2 + 2) - 4; 
            //取出协议
            byte[] msg = ByteHelper.ReadBytes(data, readIndex, length);
            //发送该协议 

            SendMessage(readName, msg);
        }

        /// <summary>
        /// 根据协议ID取出服务器返回的数据
        /// </summary>
        /// <param name="msgID"></param>
        /// <returns></returns>
        public MsgReplyData GetReplyData(int msgID)
        {
            if (dicMsg.ContainsKey(msgID))
            {
                return dicMsg[msgID];
            }
            return null;
        }

        /// <summary>  
        /// 解析数据包后转成结构体，然后通过报协议名称发送出去，让注册过该协议的人处理
        /// </summary>  
        /// <param name="name">服务器返回的协议名称</param>
        /// <param name="objData">数据</param>  
        private void SendMessage(string name, byte[] objData)
        {
            object tmp = NetCore.ProtobufUtility.Deserialize(objData, name);
            Messenger<object>.Invoke(name, tmp);
        }
    }
