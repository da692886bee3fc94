/*
 * Loaders that pair a resource table entry with the request holding its asset. NormalRes loads
 * from Resources by path plus name. BundleRes loads the named asset from an asset bundle, taken
 * from AssetBundleManager's cache for collection builds or else downloaded through WWWRes. Each
 * has a coroutine Load and a synchronous Load. Release clears the request and both flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class Res
{

    public ResRequest Req;

    public resTabelProp ResData;

    /// <summary>
    /// Checked by BundleRes after each wait; when set, the load stops and releases what it
    /// obtained.
    /// </summary>
    public bool MarkAbandon;
    
    /// <summary>
    /// Set by AssetsManager while a coroutine load for this loader is running.
    /// </summary>
    public bool MarkDownloading;

    public abstract IEnumerator Load(string url, resTabelProp data);

    public abstract void Load(resTabelProp data);

    public virtual void Release()
    {
        // A load that failed before making its request has none to release.
        if (Req != null)
        {
            Req.Release();
        }
        Req = null;
        MarkAbandon = false;
        MarkDownloading = false;
    }
}

public class NormalRes : Res
{
    public override IEnumerator Load(string url, resTabelProp data)
    {
        ResData = data;
        if (Req != null)
        {
            yield return Req;
        }
        else
        {
            // Assigning inside the yield stores the request before the coroutine waits on it.
            yield return Req = new NormalResRequest(ResData.path + ResData.name);
        }
    }

    public override void Load(resTabelProp data)
    {
        ResData = data;
        if (Req == null)
        {
            Req = new NormalResRequest(ResData.path + ResData.name);
            // Loads at once, so LoadedRes is ready when this method returns.
            Req.SetMainObj(Resources.Load(data.path + data.name));
        }
    }

    public override void Release()
    {
        base.Release();
    }
}

public class BundleRes : Res
{
    private WWWRes wwwRes;

    public override IEnumerator Load(string url, resTabelProp data)
    {
        ResData = data;
        // A finished request is handed back without loading again.
        if (Req != null && Req.IsDone)
        {
            yield return Req;
            yield break;
        }

        // An entry without a bundle name ends the load with Req unset, which AssetsManager treats
        // as a failed load.
        if (string.IsNullOrEmpty(ResData.bundleName))
        {
            yield break;
        }

        AssetBundle bundle = null;
        // Only collection bundles are shared through the cache; other bundles are fetched again
        // for each asset.
        if (ResData.buildway == (int)BuildWay.collection && Singleton<AssetBundleManager>.Instance.BundleCache.ContainsKey(ResData.bundleName))
        {
            bundle = Singleton<AssetBundleManager>.Instance.BundleCache[ResData.bundleName];
        }

        if (bundle == null)
        {
            if (wwwRes == null)
            {
                wwwRes = new WWWRes();
            }
            yield return wwwRes.Load(url, ResData.bundleName, null);

            if (MarkAbandon)
            {
                wwwRes.Release();
                yield break;
            }
            // Each failure path releases the download and ends with Req unset.
            if (!string.IsNullOrEmpty(wwwRes.WWWReq.www.error))
            {
                Debug.LogError(string.Format("Can not load assetBundle[{0}], error:[{1}], Path:[{2}]",
                    ResData.bundleName, wwwRes.WWWReq.www.error, (url + ResData.bundleName)));
                wwwRes.Release();
                yield break;
            }

            if (wwwRes.WWWReq.www.assetBundle == null)
            {
                wwwRes.Release();
                yield break;
            }

            bundle = wwwRes.WWWReq.www.assetBundle;
            wwwRes.Release();
        }

        // Assigning inside the yield lets MarkAbandon handling release this request after the
        // wait.
        yield return Req = new BundleRequest(bundle, ResData.name);
        if (MarkAbandon)
        {
            Release();
            bundle.Unload(false);
            // An unloaded bundle leaves the shared cache too, so a later load fetches it again.
            Singleton<AssetBundleManager>.Instance.BundleCache.Remove(ResData.bundleName);
            yield break;
        }

        if (ResData.buildway == (int)BuildWay.collection)
        {
            Singleton<AssetBundleManager>.Instance.CacheBundle(ResData.bundleName, bundle);
        }
        else
        {
            // Unload(false) frees the bundle but keeps the asset just loaded from it.
            bundle.Unload(false);
        }
    }

    public override void Load(resTabelProp data)
    {
        if (Req != null && Req.IsDone)
        {
            return;
        }
        if (string.IsNullOrEmpty(data.bundleName))
        {
            return;
        }

        ResData = data;
        AssetBundle bundle = null;
        if (ResData.buildway == (int)BuildWay.collection && Singleton<AssetBundleManager>.Instance.BundleCache.ContainsKey(ResData.bundleName))
        {
            bundle = Singleton<AssetBundleManager>.Instance.BundleCache[ResData.bundleName];
        }

        if (bundle == null)
        {
            // With no cached bundle, it is read synchronously from the persistent-data folder.
            bundle = AssetBundle.LoadFromFile(PathManager.GetPersistentIOPath() + ResData.bundleName);
        }
        Req = new BundleRequest(bundle, ResData.name);
        // LoadAsset is synchronous, so the result is stored before the bundle may be unloaded
        // below.
        Req.SetMainObj(bundle.LoadAsset(ResData.name));

        if (ResData.buildway == (int)BuildWay.collection)
        {
            Singleton<AssetBundleManager>.Instance.CacheBundle(ResData.bundleName, bundle);
        }
        else
        {
            bundle.Unload(false);
        }
    }

    public override void Release()
    {
        base.Release();
    }
}
