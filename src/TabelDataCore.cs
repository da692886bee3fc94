/*
 * Loads each of the seven table assets and copies its rows into that table's static dictionary,
 * keyed by the row's id. InitCore.EndInit is called only after all seven tables are filled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fills the config tables from their assets under Data/ at start-up, after the resource check,
/// then hands on to login through InitCore.EndInit.
/// </summary>
public class TabelDataCore : SingletonUnity<TabelDataCore>
{
    private const string _tabelPath = "Data/";

    public void StartLoad()
    {
        fill(heroTabel._tabel, LoaderBase.LoadAsset<heroTabelScriptData>(_tabelPath + "heroTabel").List, row => row.id);
        fill(avatarTabel._tabel, LoaderBase.LoadAsset<avatarTabelScriptData>(_tabelPath + "avatarTabel").List, row => row.id);
        fill(missionTabel._tabel, LoaderBase.LoadAsset<missionTabelScriptData>(_tabelPath + "missionTabel").List, row => row.id);
        fill(activeTabel._tabel, LoaderBase.LoadAsset<activeTabelScriptData>(_tabelPath + "activeTabel").List, row => row.id);
        fill(rankTabel._tabel, LoaderBase.LoadAsset<rankTabelScriptData>(_tabelPath + "rankTabel").List, row => row.id);
        fill(randomnameTabel._tabel, LoaderBase.LoadAsset<randomnameTabelScriptData>(_tabelPath + "randomnameTabel").List, row => row.id);
        fill(itemTabel._tabel, LoaderBase.LoadAsset<itemTabelScriptData>(_tabelPath + "itemTabel").List, row => row.id);

        SingletonUnity<InitCore>.Instance.EndInit();
    }

    private static void fill<TKey, TRow>(Dictionary<TKey, TRow> tabel, List<TRow> rows, Func<TRow, TKey> key)
    {
        // Clearing first makes a second StartLoad replace the rows instead of failing on keys
        // already present.
        tabel.Clear();
        foreach (TRow row in rows)
        {
            // Add throws on a duplicate id, which aborts StartLoad before EndInit; for example,
            // two hero rows with id 3 stop the load here and leave the later tables unfilled.
            tabel.Add(key(row), row);
        }
    }
}
