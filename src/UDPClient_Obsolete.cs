/*
 * Unity singleton that sends and receives framed protobuf messages through UDPSocket_Obsolete.
 * Awake leaves reading off, and InitClient with an address opens the socket and turns reading on.
 * After that, each Update takes at most one message from the socket, decodes its id and body, and
 * raises it through Messenger<object> under the id's name.
 */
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

    private void ReadUdp()
    {
        // Read strips the length prefix, so the message starts with the 2-byte id.
        byte[] message = client.Read();
        if (message == null)
        {
            return;
        }

        byte[] idBytes = new byte[2];
        Array.Copy(message, 0, idBytes, 0, 2);
        short mainID = BitConverter.ToInt16(idBytes, 0);
        int bodyLength = message.Length - 2;
        byte[] body = new byte[bodyLength];
        Array.Copy(message, 2, body, 0, bodyLength);
        string name = Singleton<MessageHelper>.Instance.GetName(mainID);
        object msgObject = NetCore.ProtobufUtility.Deserialize(body, name);
        Messenger<object>.Invoke(name, msgObject);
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

    public void SendMsg(object msgObject)
    {
        int msgID = Singleton<MessageHelper>.Instance.GetID(msgObject.ToString());
        string name = Singleton<MessageHelper>.Instance.GetName(msgID);
        byte[] body = NetCore.ProtobufUtility.Serialize(msgObject);
        // The length counts itself and the id: a 10-byte body gives 14.
        short length = (short)(body.Length + 2 + 2);
        byte[] packet = new byte[length];
        int offset = 0;
        byte[] lengthBytes = BitConverter.GetBytes(length);
        Array.Copy(lengthBytes, 0, packet, offset, 2);
        offset += 2;
        byte[] idBytes = BitConverter.GetBytes(msgID);
        // Copies the first two of the int's four bytes, which hold its low 16 bits on a
        // little-endian machine.
        Array.Copy(idBytes, 0, packet, offset, 2);
        offset += 2;
        Array.Copy(body, 0, packet, offset, body.Length);
        client.SendMsg(packet);
    }

    public void OnClose()
    {
        // Reading stops before the socket is shut down.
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
