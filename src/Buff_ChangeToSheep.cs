/*
 * Turns a player into a sheep for the buff's duration: it adds several status flags, swaps in a
 * skin chosen by camp and lowers speed, then on exit undoes all of this and restores the hit
 * points saved on entry.
 */
using UnityEngine;

public class Buff_ChangeToSheep : BuffBase
{
    [Header("移动减少百分比")]
    [Range(0, 1.0f)]
    [SerializeField]
    private float   _moveSpeedDecProbability;

    /// <summary>
    /// The flags are OR-ed together, so a single AddStatus or RemoveStatus call sets or clears all
    /// four.
    /// </summary>
    private static EEntityStatus _buffStatus = EEntityStatus.ChangeToSheep | EEntityStatus.Invincible | EEntityStatus.BeInvincible | EEntityStatus.Frozen;

    private GamePlayer      _target;
    private int             _reHp;

    public override string Name()
    {
        return "ChangeToSheep";
    }

    public override void OnEnter(object param)
    {
        base.OnEnter(param);

        _target = Inst as GamePlayer;
        _target.OnEvent( EEntityEvent.ChangeToSheepBegin, null );

        // Saved on entry and written back in OnExit, so any hit point change during the buff is
        // undone.
        _reHp = _target.CurHp;
        _target.AddStatus( _buffStatus );
        if( _target.Camp == EGameCamp.A )
        {
            _target.ChangeSkin( "sheep_A", EGameCamp.None );
        }
        else
        {

            _target.ChangeSkin( "sheep_B", EGameCamp.None );
        }
        // The field acts as a speed multiplier: a base speed of 5 with 0.4 gives 2.
        _target.Speed = _target.Property.Speed * _moveSpeedDecProbability;
    }
	
	public override bool OnUpdate()
    {
        // Counts down once per update and finishes on the update that brings the count to zero or
        // below.
        if(--_frames <= 0)
        {
            return true;
        }

        return false;
	}

    public override void OnExit()
    {
        _target.Speed = _target.Property.Speed;
        _target.LoadOriginalSkin();
        _target.RemoveStatus(_buffStatus);

        _target.OnEvent( EEntityEvent.ChangeToSheepEnd, null );

        _target.CurHp = _reHp;
    }

}
