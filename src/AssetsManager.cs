/*
 * Maps resource IDs, and keys made of path plus name, to table entries, and loads the matching
 * assets either as coroutines or synchronously. Init must run first to fill the local table from
 * Resources. SetCurResLst then loads the current table and builds the two lookup maps that each
 * LoadAsset call checks. Each loader is cached in _curLoadedRes by ID, so repeated or overlapping
 * requests share it. Cleanup releases entries not marked preload. IsloadResFromCache returns false
 * for every ID, so loads go through NormalRes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class AssetsManager : Singleton<AssetsManager>
{
    /// <summary>
    /// Entries from the table stored in the persistent-data bundle, keyed by ID. Stays null when
    /// Init could not load that table.
    /// </summary>
    private Dictionary<int, resTabelProp> _localCacheResMap;

    /// <summary>
    /// Entries from the table built into Resources, keyed by ID, and filled by Init.
    /// </summary>
    private Dictionary<int, resTabelProp> _localResMap;

    private resTabelScriptData _curResLst;

    /// <summary>
    /// Rebuilt by setResMap from _curResLst, and checked by HaveResByID.
    /// </summary>
    private Dictionary<int, resTabelProp> _curResMapByID = new Dictionary<int, resTabelProp>();

    /// <summary>
    /// Keyed by path followed directly by name, with no separator, as built in setResMap.
    /// </summary>
    private Dictionary<string, resTabelProp> _curResMapByPath = new Dictionary<string, resTabelProp>();

    /// <summary>
    /// One loader per resource ID. Coroutine loads add it before loading finishes, so overlapping
    /// requests for the same ID find it and wait.
    /// </summary>
    private Dictionary<int, Res> _curLoadedRes = new Dictionary<int, Res>();
    public Dictionary<int, resTabelProp> LocalCacheResMap
    {
        get
        {
            return _localCacheResMap;
        }
    }

    public Dictionary<int, resTabelProp> LocalResMap
    {
        get
        {
            return _localResMap;
        }
    }

    public resTabelScriptData CurResLst {
        get
        {
            return _curResLst;
        }
        set
        {
            _curResLst = value;
        }
    }

    public Dictionary<int, resTabelProp> CurResMapByID
    {
        get
        {
            return _curResMapByID;
        }
    }

    public Dictionary<string, resTabelProp> CurResMapByPath
    {
        get
        {
            return _curResMapByPath;
        }
    }

    public IEnumerator Init()
    {
        // A duplicate ID in the table makes Add throw, which ends the coroutine.
        _localResMap = new Dictionary<int, resTabelProp>();

        resTabelScriptData reslst = Resources.Load(PathManager.Reslst_Res_Path) as resTabelScriptData;

        foreach (var res in reslst.List)
        {
            _localResMap.Add(res.id, res);
        }

        var localCacheResLstBundle = new BundleRes();

        // The table's own entry, found under PathManager.ReslstID, names the bundle to read from
        // the persistent-data path. The indexer throws if the local table lacks that ID.
        yield return localCacheResLstBundle.Load(PathManager.GetPersistentWWWPath(),
            LocalResMap[PathManager.ReslstID]);
        // A missing or failed persistent copy leaves _localCacheResMap null rather than empty.
        if (localCacheResLstBundle.Req != null && localCacheResLstBundle.Req.LoadedRes != null)
        {
            var localCacheResLst = (resTabelScriptData)localCacheResLstBundle.Req.LoadedRes;
            _localCacheResMap = new Dictionary<int, resTabelProp>();

            foreach (var res in localCacheResLst.List)
            {
                _localCacheResMap.Add(res.id, res);
            }
        }
        yield return null;
    }

    public IEnumerator SetCurResLst()
    {
        resTabelProp resData;
        Res res;
        string url;

        // Since IsloadResFromCache returns false, the table comes through NormalRes from Resources
        // with an empty url.
        if (Singleton<AssetsManager>.Instance.IsloadResFromCache(PathManager.ReslstID, out resData))
        {
            res = new BundleRes();
            url = PathManager.GetPersistentWWWPath();
        }
        else
        {
            url = string.Empty;
            res = new NormalRes();
        }
        yield return res.Load(url, resData);

        CurResLst = (resTabelScriptData)res.Req.LoadedRes;

        // The maps must be rebuilt after each table change, or HaveResByID and HaveResByPath check
        // stale IDs and paths.
        setResMap();
    }

    /// <summary>
    /// Fills the out parameter from LocalResMap and returns false for every ID. An ID missing from
    /// LocalResMap throws KeyNotFoundException.
    /// </summary>
    public bool IsloadResFromCache(int resID, out resTabelProp res)
    {
        res = LocalResMap[resID];
        return false;
    }

    /// <summary>
    /// Logs an error for each unknown key, so callers only need the bool.
    /// </summary>
    public bool HaveResByPath(string resPath)
    {
        if (!_curResMapByPath.ContainsKey(resPath))
        {
            Debug.LogErrorFormat("无法识别资源路径 : {0}", resPath);
            return false;
        }
        
        return true;
    }

    public bool HaveResByID(int resID)
    {
        if (!_curResMapByID.ContainsKey(resID))
        {
            Debug.LogErrorFormat("无法识别资源ID : {0}", resID);
            return false;
        }
        return true;
    }

    /// <summary>
    /// An unknown ID ends the coroutine without calling returnAction. Otherwise returnAction runs
    /// once with the asset or null.
    /// </summary>
    public IEnumerator LoadAsset<T>(int resID, Action<T> returnAction) where T : UnityEngine.Object
    {
        if (!HaveResByID(resID))
        {
            yield break;
        }
        
        yield return downloadAsset<T>(resID, 
            returnAction,
            delegate(Action<T> action, Res res)
            {
                // A failed load arrives here with Req null, so the callback gets null. When the
                // asset is a GameObject carrying a T, that component is handed over instead: with
                // T = Transform and a prefab, the prefab's Transform is returned.
                var result = res.Req == null ? null : res.Req.LoadedRes;

                if (result as GameObject && (result as GameObject).GetComponent<T>())
                {
                    action((result as GameObject).GetComponent<T>());
                }
                else
                {
                    action(result as T);
                }
            });
    }

    /// <summary>
    /// Resolves the path key to its ID first, so the path form and the ID form share one cache
    /// entry.
    /// </summary>
    public IEnumerator LoadAsset<T>(string resPath, Action<T> returnAction) where T : UnityEngine.Object
    {
        if (!HaveResByPath(resPath))
        {
            yield break;
        }
        
        int resID = _curResMapByPath[resPath].id;

        yield return downloadAsset<T>(resID, 
            returnAction,
            delegate(Action<T> action, Res res)
            {
                var result = res.Req == null ? null : res.Req.LoadedRes;


                if (result as GameObject && (result as GameObject).GetComponent<T>())
                {
                    action((result as GameObject).GetComponent<T>());
                }
                else
                {
                    action(result as T);
                }
            });
    }

    /// <summary>
    /// Synchronous form: it loads on first use and caches the loader, so later calls for the same
    /// ID reuse the loaded object.
    /// </summary>
    public T LoadAsset<T>(int resID) where T : UnityEngine.Object
    {
        if (!HaveResByID(resID))
        {
            return null;
        }

        if (!_curLoadedRes.ContainsKey(resID))
        {
            resTabelProp prop;
            Res resLoader;
            string url;
            if (IsloadResFromCache(resID, out prop))
            {
                resLoader = new BundleRes();
                url = PathManager.GetPersistentWWWPath();
            }
            else
            {
                url = String.Empty;
                resLoader = new NormalRes();
            }
            // The synchronous Load sets the request's object before returning, so Req.LoadedRes is
            // read right after.
            resLoader.Load(prop);
            _curLoadedRes.Add(resID, resLoader);
        }

        Res res = _curLoadedRes[resID];

        var result = res.Req.LoadedRes;

        if (result as GameObject && (result as GameObject).GetComponent<T>())
        {
            return (result as GameObject).GetComponent<T>();
        }

        return result as T;
    }

    public T LoadAsset<T>(string resPath) where T : UnityEngine.Object
    {
        if (!HaveResByPath(resPath))
        {
            return null;
        }
       
        // Path lookups end in the ID-keyed cache, so this shares entries with the ID overloads.
        int resID = _curResMapByPath[resPath].id;

        if (!_curLoadedRes.ContainsKey(resID))
        {
            resTabelProp prop;
            Res resLoader;
            string url;
            if (IsloadResFromCache(resID, out prop))
            {
                resLoader = new BundleRes();
                url = PathManager.GetPersistentWWWPath();
            }
            else
            {
                url = String.Empty;
                resLoader = new NormalRes();
            }
            resLoader.Load(prop);
            _curLoadedRes.Add(resID, resLoader);
        }

        Res res = _curLoadedRes[resID];

        var result = res.Req.LoadedRes;

        if (result as GameObject &&(result as GameObject).GetComponent<T>())
        {
            return (result as GameObject).GetComponent<T>();
        }

        return result as T;
    }

    /// <summary>
    /// Releases each cached loader whose entry has preload other than 1. Preloaded loaders stay
    /// cached across cleanups.
    /// </summary>
    public void Cleanup()
    {
        // Loaders are gathered first because removing from _curLoadedRes while enumerating it
        // would throw.
        List<Res> destroyResList = new List<Res>();
        
        foreach (var res in _curLoadedRes)
        {
            if (res.Value.ResData.preload != 1)
            {
                destroyResList.Add(res.Value);
            }
        }

        for (int i = 0; i < destroyResList.Count; i++)
        {
            destroyResList[i].Release();
            _curLoadedRes.Remove(destroyResList[i].ResData.id);
        }

        // Cached bundles are unloaded with Unload(false), which leaves loaded assets alive.
        // UnloadUnusedAssets then frees those no longer referenced, and GC.Collect runs last.
        Singleton<AssetBundleManager>.Instance.CleanUp();
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    /// <summary>
    /// Rebuilds both maps from _curResLst. A duplicate ID or key is logged and the first entry is
    /// kept. For example, path "UI/" and name "Login" give the key "UI/Login".
    /// </summary>
    private void setResMap()
    {
        _curResMapByID.Clear();
        _curResMapByPath.Clear();
        foreach (var res in _curResLst.List)
        {
            if (!_curResMapByID.ContainsKey(res.id))
            {
                _curResMapByID.Add(res.id, res);
            }
            else
            {
                Debug.LogErrorFormat("Res Re ID : {0}", res.id);
            }

            if (!_curResMapByPath.ContainsKey(res.path + res.name))
            {
                _curResMapByPath.Add(res.path + res.name, res);
            }
            else
            {
                Debug.LogErrorFormat("Res Re Name : {0}", res.path + res.name);
            }
        }
    }


    /// <summary>
    /// Shared body of both coroutine LoadAsset forms. handOverFunc turns the finished loader into
    /// the typed result and passes it to returnAction.
    /// </summary>
    private IEnumerator downloadAsset<T>(int resID, Action<T> returnAction, Action<Action<T>, Res> handOverFunc)
        where T : UnityEngine.Object
    {
        if (_curLoadedRes.ContainsKey(resID))
        {
            Res res = _curLoadedRes[resID];
            // Another coroutine is still loading this ID. Waiting on its request lets both callers
            // receive the same object.
            if (!res.Req.IsDone)
            {
                yield return res.Req;
            }
            
            handOverFunc(returnAction, res);
        }
        else
        {
            resTabelProp resData;
            Res res;
            string url;
            if (IsloadResFromCache(resID, out resData))
            {
                res = new BundleRes();
                url = PathManager.GetPersistentWWWPath();
            }
            else
            {
                url = String.Empty;
                res = new NormalRes();
            }

            // The flag and the cache entry are set before loading, so a second request for this ID
            // waits on this loader instead of starting another.
            res.MarkDownloading = true;

            _curLoadedRes.Add(resData.id, res);

            yield return res.Load(url, resData);

            res.MarkDownloading = false;
            // A failed load is dropped from the cache so a later call can retry; handOverFunc
            // still runs with no request and hands on null.
            if (res.Req == null || res.Req.LoadedRes == null)
            {
                res.Release();
                _curLoadedRes.Remove(res.ResData.id);
            }

            handOverFunc(returnAction, res);
        }
    }

}
