using UnityEngine;
using System.Collections;

public class WWWRequest : ResRequest
{
    public WWW www;

    public WWWRequest(string url, byte[] postData)
    {
        www = new WWW(url);
    }

    public override bool keepWaiting
    {
        get
        {
            if (www.isDone)
            {
                IsDone = true;
            }
            // The coroutine resumes once the download reports done, whether it succeeded or
            // failed.
            return !www.isDone;
        }
    }

    public override void Release()
    {
        base.Release();
        www = null;
    }
}

public class WWWRes
{
    public int TryTimes;
    
    public string URl;

    public string ResName;

    public WWWRequest WWWReq;

    public IEnumerator Load(string url, string resName, byte[] postData)
    {
        URl = url;
        ResName = resName;
        if (WWWReq != null && WWWReq.IsDone)
        {
            yield return WWWReq;
        }
        else
        {
            yield return WWWReq = new WWWRequest(url + resName, postData);
        }
    }

    public void Release()
    {
        WWWReq.Release();
    }
}
