/*
 * Pool agent whose hooks all do nothing, for pooled plain objects that need no scene handling. It
 * only forwards the alias, handlers and logging flag to the base agent.
 */
using System;
using UnityEngine;

public class ObjctPoolAgent : PooledObjectAgent
{
    private string _alias;
    public ObjctPoolAgent(string alias ,Action<object> onInitHandler = null, Action<object> onRealseResHandler = null,
        Action<object> onRestState = null, bool logMsg = false) 
        : base(alias, onInitHandler, onRealseResHandler, onRestState,logMsg)
    {
        _alias = alias;
    }

    public override void Prerequisite()
    {
    }

    public override void OnCreate(object newPooledObj)
    {
    }

    public override void OnGet(object pooledObj)
    {
    }

    public override void OnRestState(object pooledObj)
    {
    }

    public override void OnRelease(object pooledObj)
    {
    }

    public override void OnReleasePool()
    {
    }
}
