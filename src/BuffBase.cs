/*
 * Base for a single buff: it holds the target entity, a duration in seconds set in the inspector,
 * and a remaining-frame count that Continue refills from that duration. Subclasses override the
 * name and lifecycle hooks.
 */
using UnityEngine;

public class BuffBase : MonoBehaviour
{
    private Entity _inst;
    [Header("持续时间: 秒")]
    public float TimeLong;

    protected int _frames;

    public Entity Inst
    {
        get { return _inst; }
    }

    public void SetInstance(Entity inst)
    {
        _inst   = inst;
    }

    public void Continue()
    {
        _frames = FrameTime.ToTick(TimeLong);
    }

    public virtual string Name()
    {
        return string.Empty;
    }

    public virtual void OnEnter(object param)
    {
    }

    /// <summary>
    /// Returning true tells the owning Buff that this buff is over; the default never finishes.
    /// </summary>
    public virtual bool OnUpdate()
    {
        return false;
    }

    public virtual void OnRender()
    {
    }

    public virtual void OnExit()
    {
    }

    public override string ToString()
    {
        return string.Format("{0} - LeftFrames:{1}", GetType(), _frames );
    }
}
