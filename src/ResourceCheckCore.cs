using System.Collections;
using UnityEngine;

/// <summary>
/// Start-up resource check: reads the built-in resource table and makes it the current one, then
/// hands on to the config tables. Started by TouchdogCore once the game address is known.
/// </summary>
public class ResourceCheckCore : SingletonUnity<ResourceCheckCore>
{
    public void StartCheck()
    {
        StartCoroutine(check());
    }

    private IEnumerator check()
    {
        yield return Singleton<AssetsManager>.Instance.Init();
        yield return Singleton<AssetsManager>.Instance.SetCurResLst();

        SingletonUnity<TabelDataCore>.Instance.StartLoad();
    }
}
