/*
 * Request types that can be yielded in Unity coroutines and hold one loaded object.
 * NormalResRequest loads from Resources when polled. BundleRequest waits on an asynchronous asset
 * load from a bundle. Each stores its result through SetMainObj, which also sets IsDone, and
 * Release clears both.
 */
using UnityEngine;

public class ResRequest : CustomYieldInstruction
{
    public bool IsDone;

    public UnityEngine.Object LoadedRes;

    public override bool keepWaiting
    {
        get { return false;}
    }

    public virtual void SetMainObj(UnityEngine.Object obj)
    {
        LoadedRes = obj;
        IsDone = true;
    }

    public virtual UnityEngine.Object GetiObj()
    {
        return LoadedRes;
    }

    public virtual void Release()
    {
        LoadedRes = null;
        IsDone = false;
    }

}

public class NormalResRequest : ResRequest
{
    public string ResPath;

    public NormalResRequest(string resPath)
    {
        ResPath = resPath;
    }

    public override bool keepWaiting
    {
        get
        {
            // Reading keepWaiting loads synchronously and never waits. Every read loads again.
            SetMainObj(Resources.Load(ResPath));
            return false;
        }
    }

    public override void Release()
    {
        base.Release();
    }
}

public class BundleRequest : ResRequest
{
    public string AssetName;

    private AssetBundleRequest _loadRequest;

    public BundleRequest(AssetBundle bundle, string assetName)
    {
        AssetName = assetName;
        // The asynchronous load starts here, before the request is yielded.
        _loadRequest = bundle.LoadAssetAsync(assetName);
    }
    
    
    public override bool keepWaiting
    {
        get
        {
            if (IsDone)
            {
                return false;
            }

            var loaded = false;
            if (_loadRequest.isDone)
            {
                SetMainObj(_loadRequest.asset);
                loaded = true;
                // The async request is dropped once read. Later polls return false through IsDone.
                _loadRequest = null;
            }

            return !loaded;
        }
    }

    public override void SetMainObj(UnityEngine.Object obj)
    {
        base.SetMainObj(obj);
        // A null asset is still stored and marked done, but it is logged.
        if (LoadedRes == null)
        {
            Debug.LogError(string.Format("Can not load asset[{0}] from assetbundle", AssetName));
        }
    }

    public override void Release()
    {
        base.Release();
    }
}
