using System.Collections.Generic;

/// <summary>
/// Avatar table: one row per skin, by avatar id; hero n owns ids (n-1)*20+1 to n*20. Filled by TabelDataCore at start-up.
/// </summary>
public class avatarTabel
{
    public static Dictionary<int, avatarTabelProp> _tabel = new Dictionary<int, avatarTabelProp>();
}
