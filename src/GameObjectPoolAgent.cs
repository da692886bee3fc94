/*
 * Pool agent for GameObjects and Components. Prerequisite creates a root object named after the
 * alias, optionally kept across scene loads, and pooled objects are parked under it while idle.
 * New objects are parented there, start inactive and can be moved to a given layer. OnGet
 * activates an object, OnRestState moves it back under the root and deactivates it, OnRelease
 * destroys it, and OnReleasePool destroys the root. Prerequisite must run before OnCreate, which
 * parents to _poolRoot.
 */
using System;
using UnityEngine;

public class GameObjectPoolAgent : PooledObjectAgent
{
    private bool _dontDestory;
    private bool _matchLayer;
    private GameObject _poolRoot;
    private int _Layer;
    private string _alias;

    public GameObjectPoolAgent(string alias,
        bool dontDestroy = false,bool matchLayer = false,int layer = 0,
        Action<object> onInitHandler = null, Action<object> onRealseResHandler = null,
        Action<object> onRestState = null)
        : base(alias, onInitHandler, onRealseResHandler, onRestState,false)
    {
        _dontDestory = dontDestroy;
        _matchLayer = matchLayer;
        _Layer = layer;
        _alias = alias; 
    }
    
    /// <summary>
    /// Builds an empty, active GameObject; it takes no parameters.
    /// </summary>
    public static GameObject GameObjSpawnFunc()
    {
        GameObject go = new GameObject("new gameobject");
        return go;
    }

    public override void Prerequisite()
    {
        _poolRoot = new GameObject(_alias);

        // The root is placed through GameUtility with no parent.
        GameUtility.SetParentAndRestTransform(_poolRoot.transform, null);

        if (_dontDestory)
        {
            GameObject.DontDestroyOnLoad(_poolRoot);
        }
    }

    public override void OnCreate(object newPooledObj)
    {
        if (newPooledObj == null)
        {
            return;
        }

        GameObject go = getGameObject(newPooledObj);
        GameUtility.SetParentAndRestTransform(go.transform, _poolRoot.transform);
        go.SetActive(false);
        
        // The layer is applied once at creation, not on each get.
        if (_matchLayer)
        {
            GameUtility.ChangeObjectLayer(go, _Layer);
        }
    }

    public override void OnGet(object pooledObj)
    {
        if (pooledObj == null)
        {
            return;
        }

        GameObject go = getGameObject(pooledObj);
        go.SetActive(true);
    }
    
    public override void OnRestState(object pooledObj)
    {
        if (pooledObj == null)
        {
            return;
        }
        
        GameObject go = getGameObject(pooledObj);
        // Passing false keeps the object's local transform values under the root instead of its
        // world position.
        go.transform.SetParent(_poolRoot.transform,false);
        go.SetActive(false);
    }

    public override void OnRelease(object pooledObj)
    {
        if (pooledObj == null)
        {
            return;
        }
        GameObject go = getGameObject(pooledObj);
        GameObject.Destroy(go);
    }

    public override void OnReleasePool()
    {
        if (_poolRoot)
        {
            GameObject.Destroy(_poolRoot);
        }
    }

    /// <summary>
    /// Returns the GameObject itself or the GameObject owning a Component; any other object gives
    /// null.
    /// </summary>
    private GameObject getGameObject(object obj)
    {
        GameObject go = obj as GameObject;
        if (go == null)
        {
            var com = obj as Component;
            if (com != null)
            {
                go = com.gameObject;
            }
            else
            {
                return go;
            }
        }
        return go;
    }
}
