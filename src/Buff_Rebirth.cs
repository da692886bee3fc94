/*
 * Gives a respawned player a protection period: it keeps the player untouchable for the buff's
 * duration, shows a countdown in the info bar and blinks the player by toggling its GameObject
 * active every 0.125 seconds of real time.
 */
using UnityEngine;

public class Buff_Rebirth : BuffBase
{
    private GamePlayer  _player;
    private bool        _visible;
    private float       _updateBlinkExp;
    private float       _blinkInterval;

    public override string Name()
    {
        return "Rebirth";
    }

    public override void OnEnter(object param)
    {
        _player = Inst as GamePlayer;
        _player.SetVisible( true );
        _player.SetNoTouchExp( TimeLong );

        _blinkInterval   = 0.125f;
        // Real time is used, so blinking follows wall-clock seconds rather than game ticks.
        _updateBlinkExp  = Time.realtimeSinceStartup + _blinkInterval;
    }

    public override bool OnUpdate()
    {
        if (--_frames <= 0)
        {
            return true;
        }
        return false;
    }

    public override void OnRender()
    {
        // The cast truncates, so 2.9 seconds left shows as 2.
        _player.InfoBar.SetName( "复活保护 " + (int)FrameTime.ToSeconds(_frames ));

        if( Time.realtimeSinceStartup > _updateBlinkExp)
        {
            // The deadline moves forward by one interval instead of being reset from the current
            // time, which keeps blinks on a steady 0.125-second grid.
            _updateBlinkExp += _blinkInterval;
            _visible = !_visible;
            _player.gameObject.SetActive( _visible );
        }
    }

    public override void OnExit()
    {
        _player.SetVisible( true );
        _player.InfoBar.SetName( _player.PlayerInfo.nickname );
    }
}
