using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The resource table: every asset the game loads, by id and by path.
/// </summary>
public class resTabelScriptData : ScriptableObject
{
    public List<resTabelProp> List;
}
