// Stand-in for the LeanTween plug-in: delayed calls and moves, advanced by the frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal float _start;
    internal float _time;
    internal GameObject _target;
    internal Vector3 _from;
    internal Vector3 _to;
    internal bool _move;
    internal Action _onComplete;
    internal bool _done;

    public LTDescr setOnComplete(Action onComplete)
    {
        _onComplete = onComplete;
        return this;
    }
}

public static class LeanTween
{
    private static readonly List<LTDescr> _tweens = new List<LTDescr>();

    private static LTDescr Add(LTDescr d)
    {
        d._start = Time.time;
        _tweens.Add(d);
        return d;
    }

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        return Add(new LTDescr { _time = delayTime, _onComplete = callback });
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr { _time = time, _target = gameObject, _to = to, _move = true, _from = gameObject.transform.position });
    }

    public static void cancelAll()
    {
        _tweens.Clear();
    }

    /// <summary>Advances every tween; called by the frame loop.</summary>
    internal static void Update()
    {
        foreach (LTDescr d in _tweens.ToArray())
        {
            if (d._done)
                continue;
            float elapsed = Time.time - d._start;
            if (elapsed < 0)
                continue;
            if (d._target != null && !d._target)
            {
                d._done = true;
                continue;
            }
            float t = d._time <= 0 ? 1f : Mathf.Clamp01(elapsed / d._time);
            if (d._move)
            {
                if (elapsed <= Time.deltaTime)
                    d._from = d._target.transform.position;
                d._target.transform.position = Vector3.Lerp(d._from, d._to, t);
            }
            if (t >= 1f)
            {
                d._done = true;
                if (d._onComplete != null)
                {
                    try
                    {
                        d._onComplete();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }
        _tweens.RemoveAll(d => d._done);
    }
}
