using netprotocol;
using System;
using UnityEngine;

public class UDPClient_Obsolete : SingletonUnity<UDPClient_Obsolete>
{
    public UDPSocket_Obsolete client;
    public string ip;
    public int port;
    public bool isread;

    private void Awake()
    {
        InitClient();
    }

    private void Update()
    {
        if (isread)
        {
            ReadUdp();
        }
    }

    /// <summary>
    /// Reads at most one datagram per frame: a 2-byte message ID, then the protobuf body.
    /// </summary>
    private void ReadUdp()
    {
        byte[] array = client.Read();
        if (array == null)
        {
            return;
        }

        // Takes the message ID from the first 2 bytes in machine byte order.
        byte[] array2 = new byte[2];
        Array.Copy(array, 0, array2, 0, 2);
        short mainID = BitConverter.ToInt16(array2, 0);
        int num = array.Length - 2;
        byte[] array3 = new byte[num];
        Array.Copy(array, 2, array3, 0, num);
        string name = Singleton<MessageHelper>.Instance.GetName(mainID);
        object o = NetCore.ProtobufUtility.Deserialize(array3, name);
        Messenger<object>.Invoke(name, o);
    }

    public void InitClient()
    {
        isread = false;
    }

    public void InitClient(string _ip, int _port)
    {
        client = new UDPSocket_Obsolete();
        client.Connect(_ip, _port);
        ip = _ip;
        port = _port;
        Debug.Log("upd ip:" + _ip + " port:" + _port);

        client.InitServerEP(_ip, _port);
        isread = true;
    }

    /// <summary>
    /// Packet layout: 2-byte total length, 2-byte ID, then body. A 10-byte body gives length 14.
    /// </summary>
    public void SendMsg(object msgObject)
    {
        int iD = Singleton<MessageHelper>.Instance.GetID(msgObject.ToString());
        string name = Singleton<MessageHelper>.Instance.GetName(iD);
        byte[] array = NetCore.ProtobufUtility.Serialize(msgObject);
        short num = (short)(array.Length + 2 + 2);
        byte[] array2 = new byte[num];
        int num2 = 0;
        byte[] bytes = BitConverter.GetBytes(num);
        Array.Copy(bytes, 0, array2, num2, 2);
        num2 += 2;
        byte[] bytes2 = BitConverter.GetBytes(iD);
        Array.Copy(bytes2, 0, array2, num2, 2);
        num2 += 2;
        Array.Copy(array, 0, array2, num2, array.Length);
        client.SendMsg(array2);
    }

    public void OnClose()
    {
        isread = false;
        if (client != null)
        {
            client.SocketQuit();
        }
    }

    public void OnApplicationQuit()
    {
        OnClose();
    }
}
