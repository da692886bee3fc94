/*
 * Base for entity components: it finds and caches the Entity on the same GameObject on first
 * access, and provides empty update, render, event and destroy hooks for subclasses to override.
 */
using UnityEngine;

public class ComponentBase : MonoBehaviour
{
    private Entity _inst;

    protected Entity Inst
    {
        get
        {
            if( _inst == null )
            {
                _inst = gameObject.GetComponent<Entity>();
            }
            return _inst;
        }
    }

    public virtual void OnUpdate()
    {}

    public virtual void OnRender()
    {}

    public virtual void OnEvent( EEntityEvent eventType, object param )
    {}

    public virtual void Destroy()
    {}
}
