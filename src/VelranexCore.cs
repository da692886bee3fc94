using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One entry of the server list: where the server look-up is asked.
/// </summary>
[System.Serializable]
public struct ServerLstProp
{
    public string name;
    public string ip;
    public int port;
}

/// <summary>
/// The server list setting (Resources/Data/serverlst).
/// </summary>
public class ServerLstScriptData : ScriptableObject
{
    public List<ServerLstProp> List;
}

/// <summary>
/// Keeps the server chosen on the init screen.
/// </summary>
public class VelranexCore : SingletonUnity<VelranexCore>
{
    public int ServerLstID;

    /// <summary>
    /// The chosen entry of the server list.
    /// </summary>
    public ServerLstProp CurServer
    {
        get
        {
            ServerLstScriptData lst = Resources.Load<ServerLstScriptData>("Data/serverlst");
            return lst.List[ServerLstID];
        }
    }
}
