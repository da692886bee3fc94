using System;
using System.Net.Sockets;


    /// <summary>
    /// ICMP数据包构造   网络层协议，该协议数据单元如下定义：
    /// </summary>
    public class IcmpPacket
    {
        /// <summary>
		/// 类型，代表这报的功能
		/// </summary>
        public byte Type;

        /// <summary>
		/// 不同的类型又有哪些细化的区别，就有子码
		/// </summary>
        public byte SubCode;

        /// <summary>
		/// 校验和
		/// </summary>
        public ushort ChechSum;

        /// <summary>
        /// 标识符，标识源发送主机，目的主机返回数据时带回源主机，通常是进程ID
        /// </summary>
        public ushort Identifier;

        /// <summary>
        /// 序列号，就是包ID，要回包中一一对应, 用来判断是否是同一个包
        /// </summary>
        public ushort SequenceNumber;

        /// <summary>
        /// 包含发送的ICMP请求回复的数据
        /// </summary>
        public byte[] data;
    }
