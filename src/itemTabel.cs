using System.Collections.Generic;

/// <summary>
/// Item table: one row per item, by item id (Hammer, Mine, Shield, Stealth). Filled by TabelDataCore at start-up.
/// </summary>
public class itemTabel
{
    public static Dictionary<string, itemTabelProp> _tabel = new Dictionary<string, itemTabelProp>();
}
