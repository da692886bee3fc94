using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class DotNetExtend
{
    public static bool TryDequeue<T>(Queue<T> queue, out T item)
    {
        if (queue.Count == 0)
        {
            item = default(T);
            return false;
        }
        item = queue.Dequeue();
        return true;
    }
}

/// <summary>
/// Hands out ids unique in this run.
/// </summary>
public static class InstanceHelper
{
    private static int _next;

    public static int Get()
    {
        return ++_next;
    }
}

/// <summary>
/// Queue shared between the socket threads and the main thread.
/// </summary>
public class SafeQueue<T>
{
    private readonly Queue<T> _queue = new Queue<T>();

    public int Count
    {
        get { lock (_queue) { return _queue.Count; } }
    }

    public void Enqueue(T item)
    {
        lock (_queue)
        {
            _queue.Enqueue(item);
        }
    }

    public T Dequeue()
    {
        lock (_queue)
        {
            return _queue.Dequeue();
        }
    }

    public void Clear()
    {
        lock (_queue)
        {
            _queue.Clear();
        }
    }
}

public static class TimeExtend
{
    /// <summary>
    /// Real seconds since start-up.
    /// </summary>
    public static float Seconds()
    {
        return Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Seconds as minutes and seconds, e.g. 75 gives "01:15".
    /// </summary>
    public static string GetStringSecond(float seconds)
    {
        int total = Mathf.Max(0, (int)seconds);
        return string.Format("{0:D2}:{1:D2}", total / 60, total % 60);
    }
}

public static class GameUtility
{
    /// <summary>
    /// Forgets everything this device kept, the account pid included.
    /// </summary>
    public static void ClearLocalSaveData()
    {
        PlayerPrefs.DeleteAll();
    }

    public static void ClearAllChildren(Transform parent)
    {
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            LoaderBase.DestoryObj(parent.GetChild(i).gameObject);
        }
    }

    public static void SetParentAndRestTransform(Transform child, Transform parent)
    {
        child.SetParent(parent, false);
        child.localPosition = Vector3.zero;
        child.localRotation = Quaternion.identity;
        child.localScale = Vector3.one;
    }

    public static void ChangeObjectLayer(GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform child in go.transform)
        {
            ChangeObjectLayer(child.gameObject, layer);
        }
    }

    /// <summary>
    /// Rounds to the nearest multiple of step.
    /// </summary>
    public static float RoundVal(float val, int step)
    {
        return Mathf.Round(val / step) * step;
    }
}

/// <summary>
/// A coroutine stepped by hand, one MoveNext per call; nested routines and custom yield
/// instructions are waited on.
/// </summary>
public class Routine : IEnumerator
{
    private Stack<IEnumerator> _stack = new Stack<IEnumerator>();

    public static Routine Create(IEnumerator routine)
    {
        Routine r = new Routine();
        r._stack.Push(routine);
        return r;
    }

    public object Current
    {
        get { return null; }
    }

    /// <summary>
    /// Runs until the next wait; false once the routine has ended.
    /// </summary>
    public bool MoveNext()
    {
        while (_stack.Count > 0)
        {
            IEnumerator top = _stack.Peek();
            if (!top.MoveNext())
            {
                _stack.Pop();
                continue;
            }
            IEnumerator nested = top.Current as IEnumerator;
            if (nested != null && !(nested is CustomYieldInstruction))
            {
                _stack.Push(nested);
                continue;
            }
            CustomYieldInstruction wait = top.Current as CustomYieldInstruction;
            if (wait != null)
            {
                _stack.Push(wait);
            }
            return true;
        }
        return false;
    }

    public void Reset()
    {
    }
}

/// <summary>
/// Waits the given number of frames.
/// </summary>
public class FrameCounter : CustomYieldInstruction
{
    private int _left;

    public static FrameCounter Create(int frames)
    {
        FrameCounter c = new FrameCounter();
        c._left = frames;
        return c;
    }

    public override bool keepWaiting
    {
        get { return _left-- > 0; }
    }
}

public static class SpriteLoader
{
    public static Sprite LoadUISprite(string atlas, string name)
    {
        return Resources.Load<Sprite>("Sprite/UI/" + atlas + "/" + name);
    }

    public static Sprite LoadSceneSprite(string atlas, string name)
    {
        return Resources.Load<Sprite>("Sprite/Scene/" + atlas + "/" + name);
    }
}
