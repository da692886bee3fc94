using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asset holding the rows of avatarTabel.
/// </summary>
public class avatarTabelScriptData : ScriptableObject
{
    public List<avatarTabelProp> List;
}
