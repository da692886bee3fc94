using System.Collections.Generic;

/// <summary>
/// Hero table: one row per hero, by hero id (tid). Filled by TabelDataCore at start-up.
/// </summary>
public class heroTabel
{
    public static Dictionary<int, heroTabelProp> _tabel = new Dictionary<int, heroTabelProp>();
}
