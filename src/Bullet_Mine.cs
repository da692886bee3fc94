/*
 * Mine projectile placed 0.2 units above its home point that fades over time. For players allied
 * with the local master it fades to an alpha floor of 0.2; for the master's enemies it fades until
 * it is fully invisible. Hitting a hostile player triggers the touch, and an explosion effect and
 * sound play when the touch has a result.
 */
using UnityEngine;

public class Bullet_Mine : Bullet
{
    bool                _hostileWithMaster;
    Vector4             _color;
    SpriteRenderer      _sprite;

    public override void OnCreated( Vector2 home = default(Vector2) )
    {
        // Hostility toward the local master is decided once, at creation, and sets which fade
        // branch runs.
        _hostileWithMaster = isHostile( SingletonUnity<GameCore>.Instance.Master );
        _color = Vector4.one;
        _sprite = gameObject.GetComponent<SpriteRenderer>();

        var pos = Vector2.zero;
        pos.y = 0.2f;
        SetPosition( home + pos );
    }

    public override ETouchResult OnHit( Entity guy )
    {
        ETouchResult result = ETouchResult.Nothing;
        if( guy is GamePlayer && isHostile(guy) )
        {
            result = ( guy as GamePlayer).OnTouchedByHostile(this);
            if (result != ETouchResult.Nothing)
            {
                Singleton<ParticleManager>.Instance.PlaySpineFx( "fx_boom", "zhadan", 0.5f, Position, null, false );
                SingletonUnity<SoundManager>.Instance.PlaySound("mineboom", Trans.position);
            }
        }
        return result;
    }

    public override void OnRender()
    {
        if (!_hostileWithMaster)
        {
            if (_color.w > 0.2f)
            {
                // Lowers alpha by 0.3/27 (about 0.011) per render, so alpha goes from 1 to about
                // 0.2 in roughly 72 calls; the check comes before the subtraction, so the last
                // step can land a little under 0.2.
                _color.w -= 0.3f / 27.0f;
                _sprite.color = _color;
            }
        }
        else
        {
            if (_color.w > 0)
            {
                // Clamped at 0; starting from 1, alpha reaches 0 after about 90 renders.
                _color.w = Mathf.Max(0, _color.w - 0.3f / 27.0f);
                _sprite.color = _color;
            }
        }
    }

}
