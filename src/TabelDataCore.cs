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
        heroTabel._tabel.Clear();
        foreach (var row in LoaderBase.LoadAsset<heroTabelScriptData>(_tabelPath + "heroTabel").List)
        {
            heroTabel._tabel.Add(row.id, row);
        }

        avatarTabel._tabel.Clear();
        foreach (var row in LoaderBase.LoadAsset<avatarTabelScriptData>(_tabelPath + "avatarTabel").List)
        {
            avatarTabel._tabel.Add(row.id, row);
        }

        missionTabel._tabel.Clear();
        foreach (var row in LoaderBase.LoadAsset<missionTabelScriptData>(_tabelPath + "missionTabel").List)
        {
            missionTabel._tabel.Add(row.id, row);
        }

        activeTabel._tabel.Clear();
        foreach (var row in LoaderBase.LoadAsset<activeTabelScriptData>(_tabelPath + "activeTabel").List)
        {
            activeTabel._tabel.Add(row.id, row);
        }

        rankTabel._tabel.Clear();
        foreach (var row in LoaderBase.LoadAsset<rankTabelScriptData>(_tabelPath + "rankTabel").List)
        {
            rankTabel._tabel.Add(row.id, row);
        }

        randomnameTabel._tabel.Clear();
        foreach (var row in LoaderBase.LoadAsset<randomnameTabelScriptData>(_tabelPath + "randomnameTabel").List)
        {
            randomnameTabel._tabel.Add(row.id, row);
        }

        itemTabel._tabel.Clear();
        foreach (var row in LoaderBase.LoadAsset<itemTabelScriptData>(_tabelPath + "itemTabel").List)
        {
            itemTabel._tabel.Add(row.id, row);
        }

        SingletonUnity<InitCore>.Instance.EndInit();
    }
}
