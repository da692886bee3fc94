using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asset holding the rows of missionTabel.
/// </summary>
public class missionTabelScriptData : ScriptableObject
{
    public List<missionTabelProp> List;
}
