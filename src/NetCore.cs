/*
 * Holds the program's network clients as lazily created static singletons. On first access, each
 * connection getter makes a new GameObject named after the connection, adds the client component
 * to it and calls InitClient. Init starts four singleton managers but opens no connection. clear
 * tears down every client created so far and nulls its field, so the next getter access builds a
 * fresh one. GetIPAddrInfo splits an address tagged with an "_ipv4" or "_ipv6" suffix into the
 * bare address and its address family.
 */
using System;
using System.Net.Sockets;
using UnityEngine;


public class NetCore
{
    public static int TouchdogPort;

    public static string GameIp;

    public static int GamePort;

    public const float _WAIT_SERVER_RESPONSE_TIME = 5f;

    public const float _HEARTBEAT_TIME = 20f;

    public const int _BUFFER_SIZE = 66535;

    /// <summary>
    /// Bound to a native function linked into the player itself ("__Internal"); the public
    /// GetIPAddrInfo overload below calls the managed getIPAddrInfo instead of this.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "GetIPAddrInfo")]
    private static extern string GetIPAddrInfo(string ipAddr);

    static ProtobufUtility _protobufUtility = null;
    /// <summary>
    /// Created on first read and reused after that; clear sets it back to null, so the next read
    /// makes a new instance.
    /// </summary>
    public static ProtobufUtility ProtobufUtility
    {
        get
        {
            if (_protobufUtility == null)
            {
                _protobufUtility = new ProtobufUtility();
            }
            return _protobufUtility;
        }
    }

    static TCPPersistentClient _gameConnect = null;
    public static TCPPersistentClient GameConnect
    {
        get
        {
            if (_gameConnect == null)
            {
                var o = new GameObject();
                o.name = "GameConnect";
                _gameConnect = o.AddComponent<TCPPersistentClient>();
                // Only this client is kept across scene loads; the other clients' GameObjects are
                // destroyed along with the scene that holds them.
                UnityEngine.Object.DontDestroyOnLoad(o);

                _gameConnect.InitClient();
            }
            return _gameConnect;
        }
    }

    static TCPTemporaryClient _touchDogConnect = null;
    public static TCPTemporaryClient TouchDogConnect
    {
        get
        {
            if (_touchDogConnect == null)
            {
                var o = new GameObject();
                o.name = "TouchDogConnect";
                _touchDogConnect = o.AddComponent<TCPTemporaryClient>();
                _touchDogConnect.InitClient();
            }
            return _touchDogConnect;
        }
    }

    public static string TouchdogIp = null;

    static TCPTemporaryClient _frameConnect = null;
    public static TCPTemporaryClient FrameConnect
    {
        get
        {
            if (_frameConnect == null)
            {
                var o = new GameObject();
                o.name = "FrameConnect";
                _frameConnect = o.AddComponent<TCPTemporaryClient>();
                _frameConnect.InitClient();
            }
            return _frameConnect;
        }
    }

    static UDPClient _frameInputDoor = null;
    public static UDPClient FrameInputDoor
    {
        get
        {
            if (_frameInputDoor == null)
            {
                var o = new GameObject();
                o.name = "FrameInputDoor";
                _frameInputDoor = o.AddComponent<UDPClient>();
                _frameInputDoor.InitClient();
            }
            return _frameInputDoor;
        }
    }

    static UDPClient _chatDoor = null;
    public static UDPClient ChartDoor
    {
        get
        {
            if (_chatDoor == null)
            {
                var o = new GameObject();
                o.name = "ChatDoor";
                _chatDoor = o.AddComponent<UDPClient>();
                _chatDoor.InitClient();
            }
            return _chatDoor;
        }
    }

    /// <summary>
    /// Initializes the message, port and reconnect managers through their Singleton instances;
    /// connections are only created when their getters are first read.
    /// </summary>
    public static void Init()
    {
        Singleton<MessageHelper>.Instance.Init();
        Singleton<NetMessage>.Instance.Init();
        Singleton<PortManager>.Instance.Init();
        Singleton<ReconnetCore>.Instance.Init();
    }

    /// <summary>
    /// Each check uses UnityEngine.Object's bool conversion, which is false for null and for
    /// objects already destroyed, so a client destroyed elsewhere is skipped.
    /// </summary>
    public static void clear()
    {
        if (_touchDogConnect)
        {
            _touchDogConnect.Clear();
            UnityEngine.Object.Destroy(_touchDogConnect.gameObject);
            _touchDogConnect = null;
        }

        if (_gameConnect)
        {      
            _gameConnect.Clear();
            UnityEngine.Object.Destroy(_gameConnect.gameObject);
            _gameConnect = null;
        }

        if (_frameConnect)
        {         
            _frameConnect.Clear();
            UnityEngine.Object.Destroy(_frameConnect.gameObject);
            _frameConnect = null;
        }

        if(_frameInputDoor)
        {
            // The UDP clients are closed, while the TCP clients above are cleared, before each
            // GameObject is destroyed.
            _frameInputDoor.Close();
            UnityEngine.Object.Destroy(_frameInputDoor.gameObject);
            _frameInputDoor = null;
        }

        if (_chatDoor)
        {
            _chatDoor.Close();
            UnityEngine.Object.Destroy(_chatDoor.gameObject);
            _chatDoor = null;
        }

        _protobufUtility = null;
        
        // Forces a collection right away, so the released clients and their buffers are reclaimed
        // now and not at some later point.
        System.GC.Collect();
    }

    /// <summary>
    /// Rewrites ipvAddr in place with the text before the first '_' and maps the text after it to
    /// an address family. Example: "host" becomes "host_ipv4" in getIPAddrInfo, splits into "host"
    /// and "ipv4", leaves ipvAddr as "host" and returns InterNetwork. Any tag other than ipv4 or
    /// ipv6 falls back to InterNetwork.
    /// </summary>
    public static AddressFamily GetIPAddrInfo(ref string ipvAddr)
    {
        string[] parts = getIPAddrInfo(ipvAddr).Split('_');
        ipvAddr = parts[0];
        switch (parts[1])
        {
            case "ipv4": return AddressFamily.InterNetwork;
            case "ipv6": return AddressFamily.InterNetworkV6;
        }

        return AddressFamily.InterNetwork;
    }

    static string getIPAddrInfo(string ipAddr)
    {
        // Appends "_ipv4" to whatever address is passed in and logs the result.
        var address = ipAddr + "_ipv4";

        UnityEngine.Debug.LogFormat("get ipaddr : {0}", address);

        return address;
    }
}
