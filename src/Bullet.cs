/*
 * Base projectile entity. Each bullet is created by id from a prefab path, marked for destruction
 * through the entity manager, and optionally spun by a fixed angle on each render. Subclasses
 * override OnHit to decide what touching an entity does; the base version does nothing.
 */
using UnityEngine;

public class Bullet : Entity
{
    [SerializeField]
    protected float        _angleSpeed;

    [SerializeField]
    protected float         _flyTime;

    protected int           _timeout;

    public float FlyTime
    {
        set { _flyTime = value; }
        get { return _flyTime; }
    }

    public int Timeout
    {
        set { _timeout = value; }
        get { return _timeout; }
    }

    public static Bullet Create( string id )
    {
        // For example, the id "Mine" loads BulletPath + "Bullet_Mine".
        return LoaderBase.CreateObj< Bullet >(PathManager.BulletPath + "Bullet_" + id );
    }

    public override void MarkDestroy ()
    {
        Singleton<EntityManager>.Instance.Mark<Bullet>( this, true );
    }

    public override void OnRender()
    {
        base.OnRender();

        // Adds _angleSpeed degrees around z on each render call, so the spin rate depends on how
        // often OnRender runs.
        if( _angleSpeed != 0 )
        {
            var euler = Trans.rotation.eulerAngles;
            euler.z += _angleSpeed;
            Trans.rotation = Quaternion.Euler(euler);
        }
    }

    public virtual ETouchResult OnHit(Entity guy)
    {
        return ETouchResult.Nothing;
    }

    public override string ToString()
    {
        return string.Format("{0}-{1}\r\n", GetType(), ID ) + base.ToString();
    }

}
