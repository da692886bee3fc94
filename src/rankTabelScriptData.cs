using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asset holding the rows of rankTabel.
/// </summary>
public class rankTabelScriptData : ScriptableObject
{
    public List<rankTabelProp> List;
}
