using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asset holding the rows of randomnameTabel.
/// </summary>
public class randomnameTabelScriptData : ScriptableObject
{
    public List<randomnameTabelProp> List;
}
