/*
 * Applies Stealth status. If the entity is hostile to the local master player it is hidden
 * outright; otherwise a stealth effect is attached to it instead. Each update writes the remaining
 * whole seconds into the entity's info bar, and exit clears the status, shows the entity again,
 * restores the nickname and destroys the effect if one was made.
 */
using UnityEngine;

//隐形 持续 {0}秒 
public class Buff_Stealth : BuffBase
{
    private GameObject _anim;

    public override string Name()
    {
        return "Stealth";
    }

    public override void OnEnter(object param)
    {
        Inst.AddStatus(EEntityStatus.Stealth);

        // Visibility is decided once, on enter, relative to the local master player.
        if (SingletonUnity<GameCore>.Instance.Master.isHostile(Inst))
        {
            Inst.SetVisible(false);
        }
        else
        {
            _anim = LoaderBase.CreateObj(PathManager.SpineFxPath + "fx_stealth");
            var pos = Vector3.zero;
            pos.y = -0.4f;
            _anim.transform.position = Inst.Trans.position + pos;
            _anim.transform.SetParent(Inst.Trans);
            _anim.transform.localScale = Vector3.one;
        }
    }

    public override bool OnUpdate()
    {
        // The countdown text is built before the decrement, so it shows the time left at the start
        // of this update.
        var seconds = (int)FrameTime.ToSeconds(_frames);
        string txt = string.Format("隐形了 {0}", seconds );
        (Inst as GamePlayer).InfoBar.SetName( txt );

        if (--_frames <= 0)
        {
            return true;
        }
        return false;
    }

    public override void OnExit()
    {
        Inst.RemoveStatus(EEntityStatus.Stealth);
        Inst.SetVisible(true);

        var player = Inst as GamePlayer;
        player.InfoBar.SetName( player.PlayerInfo.nickname );

        // The effect exists only when the friendly branch ran in OnEnter.
        if (_anim)
        {       
            LoaderBase.DestoryObj(_anim, -1.0f);
        }
    }
}
