using System.Collections.Generic;

/// <summary>
/// Daily mission table: one row per mission, by mission id. Filled by TabelDataCore at start-up.
/// </summary>
public class missionTabel
{
    public static Dictionary<int, missionTabelProp> _tabel = new Dictionary<int, missionTabelProp>();
}
