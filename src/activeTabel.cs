using System.Collections.Generic;

/// <summary>
/// Activity table: one row per activity reward, by id. Filled by TabelDataCore at start-up.
/// </summary>
public class activeTabel
{
    public static Dictionary<int, activeTabelProp> _tabel = new Dictionary<int, activeTabelProp>();
}
