/// <summary>
/// 建立实际的连接和发送数据
/// </summary>

    public abstract class SocketBase
    {
        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="data"></param>
        public abstract void SendMessageToServer(byte[] data);
    }
