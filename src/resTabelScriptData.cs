using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asset holding the resource table: id, path and name of every asset loaded through AssetsManager.
/// </summary>
public class resTabelScriptData : ScriptableObject
{
    public List<resTabelProp> List;
}
