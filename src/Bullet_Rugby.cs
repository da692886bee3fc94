/*
 * Rugby projectile that flies outward and then, after 48% of its fly time, turns around. Each
 * hostile player can be hit at most once per leg, because the set of touched ids is cleared at the
 * turn. OnHit always returns Nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bullet_Rugby : Bullet
{
    int                             _flybackDelayTick;
    /// <summary>
    /// Used as a set of player ids; the stored values are not read.
    /// </summary>
    Dictionary<int, int>            _touchedHostile;

    public override void OnCreated( Vector2 home = default(Vector2) )
    {
        // With a fly time of 1 second, the turn happens after the tick nearest 0.48 seconds from
        // now.
        _flybackDelayTick   = FrameTime.NextTick(FlyTime * 0.48f);
        _touchedHostile     = new Dictionary<int, int>();
    }

    public override ETouchResult OnHit( Entity guy )
    {
        var player  = guy as GamePlayer;
        if( player != null && isHostile( player ) && NotTouched(player.ID) )
        {
            // The id is recorded before the touch, so a player is not hit again on the same leg
            // even if the touch has no effect.
            _touchedHostile.Add( player.ID, 0 );
            if( player.OnTouchedByHostile(this) != ETouchResult.Nothing )
            {
                var vec =  this.Position - player.Position;
                Singleton<ParticleManager>.Instance.PlayParticleFx("fx_strike", 1.5f, Position + vec * 0.5f );
            }
        }
        return ETouchResult.Nothing;
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        if( FrameTime.Tick > _flybackDelayTick )
        {
            // Set to int.MaxValue so the turn happens only once.
            _flybackDelayTick = int.MaxValue;
            _touchedHostile.Clear();
            // Reverses the current direction of travel.
            this.Component<Locomotor>().MoveTowards( -Velocity.normalized );
        }
    }

    bool NotTouched( int id )
    {
        return !_touchedHostile.ContainsKey( id );
    }
}
