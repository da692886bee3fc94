using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asset holding the rows of activeTabel.
/// </summary>
public class activeTabelScriptData : ScriptableObject
{
    public List<activeTabelProp> List;
}
