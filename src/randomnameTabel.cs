using System.Collections.Generic;

/// <summary>
/// Random name table: names for bots, by id. Filled by TabelDataCore at start-up.
/// </summary>
public class randomnameTabel
{
    public static Dictionary<int, randomnameTabelProp> _tabel = new Dictionary<int, randomnameTabelProp>();
}
