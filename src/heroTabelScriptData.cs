using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asset holding the rows of heroTabel.
/// </summary>
public class heroTabelScriptData : ScriptableObject
{
    public List<heroTabelProp> List;
}
