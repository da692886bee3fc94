using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates and destroys game objects: from a pool when one was made for the path, otherwise from
/// the asset that the resource table names.
/// </summary>
public static class LoaderBase
{
    private static Dictionary<string, ObjectPool<GameObject>> _pools = new Dictionary<string, ObjectPool<GameObject>>();
    private static Dictionary<GameObject, ObjectPool<GameObject>> _pooledObjs = new Dictionary<GameObject, ObjectPool<GameObject>>();

    public static T LoadAsset<T>(string path) where T : Object
    {
        return Singleton<AssetsManager>.Instance.LoadAsset<T>(path);
    }

    public static GameObject CreateObj(string path)
    {
        ObjectPool<GameObject> pool;
        if (_pools.TryGetValue(path, out pool))
        {
            GameObject pooled = pool.GetObject();
            _pooledObjs[pooled] = pool;
            return pooled;
        }

        GameObject prefab = LoadAsset<GameObject>(path);
        if (prefab == null)
        {
            return null;
        }
        return Object.Instantiate(prefab);
    }

    public static T CreateObj<T>(string path) where T : Component
    {
        GameObject go = CreateObj(path);
        return go == null ? null : go.GetComponent<T>();
    }

    /// <summary>
    /// A pooled object goes back to its pool; any other is destroyed. A delay of zero or less
    /// acts now.
    /// </summary>
    public static void DestoryObj(Object obj, float delay = 0)
    {
        if (obj == null)
        {
            return;
        }

        GameObject go = obj as GameObject;
        if (go == null && obj is Component)
        {
            go = ((Component)obj).gameObject;
        }

        ObjectPool<GameObject> pool;
        if (go != null && _pooledObjs.TryGetValue(go, out pool))
        {
            _pooledObjs.Remove(go);
            if (delay > 0)
            {
                LeanTween.delayedCall(delay, () => pool.ReturnObjectToPool(go));
            }
            else
            {
                pool.ReturnObjectToPool(go);
            }
            return;
        }

        Object.Destroy(go != null ? go : obj, delay > 0 ? delay : 0);
    }

    /// <summary>
    /// Makes a pool of count objects of the asset with this resource id.
    /// </summary>
    public static void CreatePooledObj(int resId, int count)
    {
        if (!Singleton<AssetsManager>.Instance.HaveResByID(resId))
        {
            return;
        }

        resTabelProp prop = Singleton<AssetsManager>.Instance.CurResMapByID[resId];
        string path = prop.path + prop.name;
        if (_pools.ContainsKey(path))
        {
            return;
        }

        GameObject prefab = Singleton<AssetsManager>.Instance.LoadAsset<GameObject>(resId);
        if (prefab == null)
        {
            Debug.LogErrorFormat("无法创建对象池 : {0}", path);
            return;
        }
        _pools.Add(path, new ObjectPool<GameObject>(new GameObjectPoolAgent(path), count, p => Object.Instantiate(prefab), null));
    }

    public static void PreLoadAsset(int resId)
    {
        Singleton<AssetsManager>.Instance.LoadAsset<Object>(resId);
    }

    public static void RealseAllPooledObj()
    {
        foreach (ObjectPool<GameObject> pool in _pools.Values)
        {
            pool.ReleasePool();
        }
        _pools.Clear();
        _pooledObjs.Clear();
    }
}
