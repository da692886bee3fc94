using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asset holding the rows of itemTabel.
/// </summary>
public class itemTabelScriptData : ScriptableObject
{
    public List<itemTabelProp> List;
}
