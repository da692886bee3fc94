using UnityEngine;
using Xunit;

/// <summary>
/// The built-in resource table, the config tables and the views load through AssetsManager and
/// LoaderBase, as the start-up resource check does.
/// </summary>
public class TablesTests
{
    [Fact]
    public void ResourceTableTablesAndViewsLoad()
    {
        int logged = Debug.Lines.Count;
        Assert.True(MatchLevel.LoadResourceTable());

        Assert.True(Singleton<AssetsManager>.Instance.HaveResByID(PathManager.ReslstID));
        Assert.True(Singleton<AssetsManager>.Instance.HaveResByID(8326));
        Assert.Equal(5, LoaderBase.LoadAsset<heroTabelScriptData>("Data/heroTabel").List.Count);
        Assert.Contains(LoaderBase.LoadAsset<missionTabelScriptData>("Data/missionTabel").List, m => m.id == 12);
        Assert.Equal("Stealth", LoaderBase.LoadAsset<itemTabelScriptData>("Data/itemTabel").List[3].id);
        Assert.NotNull(LoaderBase.LoadAsset<AudioClip>("Sound/Win"));
        Assert.NotNull(LoaderBase.CreateObj<UITalk>("UI/UITalkWindow"));
        Assert.NotNull(((GameObject)Resources.Load("UI/UISkinView")).GetComponent<UIHeroSkinInfo>().skinName);
        Assert.DoesNotContain(Debug.Lines.GetRange(logged, Debug.Lines.Count - logged), l => l.StartsWith("Error"));
    }
}
