/*
 * Base for a pool's per-object hooks: subclasses implement the abstract steps, while Init,
 * ResetState and ReleaseResources run the optional handlers given to the constructor, each skipped
 * when null.
 */
using System;
using UnityEngine;

/// <summary>
/// Lifecycle hooks of the objects of one pool, plus the handlers its owner passes in.
/// </summary>
public abstract class PooledObjectAgent
{
    private string _alias;
    private Action<object> _onInit;
    private Action<object> _onReleaseRes;
    private Action<object> _onRestState;
    private bool _logMsg;

    /// <summary>
    /// Any handler may be null, and logMsg only decides whether ResetState logs a failure.
    /// </summary>
    public PooledObjectAgent(string alias, Action<object> onInit, Action<object> onReleaseRes, Action<object> onRestState, bool logMsg)
    {
        _alias = alias;
        _onInit = onInit;
        _onReleaseRes = onReleaseRes;
        _onRestState = onRestState;
        _logMsg = logMsg;
    }

    /// <summary>
    /// The alias is the name used in ResetState's error log.
    /// </summary>
    public string ObjAlias
    {
        get { return _alias; }
    }

    public abstract void Prerequisite();

    public abstract void OnCreate(object newPooledObj);

    public abstract void OnGet(object pooledObj);

    public abstract void OnRestState(object pooledObj);

    public abstract void OnRelease(object pooledObj);

    public abstract void OnReleasePool();

    public void Init(object pooledObj)
    {
        if (_onInit != null)
        {
            _onInit(pooledObj);
        }
    }

    /// <summary>
    /// False when the reset throws; the pool then destroys the object.
    /// </summary>
    public bool ResetState(object pooledObj)
    {
        try
        {
            // The subclass reset runs before the owner's handler, and an exception from either
            // becomes a false result.
            OnRestState(pooledObj);
            if (_onRestState != null)
            {
                _onRestState(pooledObj);
            }
            return true;
        }
        catch (Exception e)
        {
            if (_logMsg)
            {
                Debug.LogErrorFormat("{0}: reset failed: {1}", _alias, e);
            }
            // The exception is swallowed even when logging is off.
            return false;
        }
    }

    /// <summary>
    /// Only the owner's handler runs here; no subclass method is called.
    /// </summary>
    public void ReleaseResources(object pooledObj)
    {
        if (_onReleaseRes != null)
        {
            _onReleaseRes(pooledObj);
        }
    }
}
