/*
 * Pool agent with no behaviour of its own. Every hook is empty and logging is off, so pooled
 * objects get only the handlers passed to the base agent.
 */
using System;
using UnityEngine;

public class UnityAssetPoolAget : PooledObjectAgent
{
    public UnityAssetPoolAget(string alias, Action<object> onInitHandler = null, Action<object> onRealseResHandler = null,
        Action<object> onRestState = null) 
        : base(alias, onInitHandler, onRealseResHandler, onRestState,false)
    {
    }

    public override void OnCreate(object newPooledObj)
    {
    }

    public override void OnGet(object pooledObj)
    {
    }


    public override void OnRelease(object pooledObj)
    {
    }

    public override void OnReleasePool()
    {
    }

    public override void OnRestState(object pooledObj)
    {
    }

    public override void Prerequisite()
    {
    }
}
