/*
 * Keeps loaded asset bundles by name so assets from a shared bundle reuse it. CacheBundle keeps
 * the first bundle stored under a name. CleanUp unloads every cached bundle with Unload(false) and
 * empties the cache.
 */
using System.Collections.Generic;
using UnityEngine;

public class AssetBundleManager : Singleton<AssetBundleManager>
{
    private Dictionary<string, AssetBundle> _bundleCache = new Dictionary<string, AssetBundle>();

    public Dictionary<string, AssetBundle> BundleCache
    {
        get
        {
            return _bundleCache;
        }
    }
    
    public void CacheBundle(string bunleName, AssetBundle bundle)
    {
        if (!_bundleCache.ContainsKey(bunleName))
        {
            _bundleCache.Add(bunleName, bundle);
        }
    }
    
    public void CleanUp()
    {
        foreach (var entry in _bundleCache)
        {
            entry.Value.Unload(false);
        }
        
        _bundleCache.Clear();
    }
}
