using System.Collections.Generic;

/// <summary>
/// Rank table: one row per rank, by id. Filled by TabelDataCore at start-up.
/// </summary>
public class rankTabel
{
    public static Dictionary<int, rankTabelProp> _tabel = new Dictionary<int, rankTabelProp>();
}
