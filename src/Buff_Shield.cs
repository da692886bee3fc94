/*
 * Adds the Shield status and a short 0.4-second untouchable window to the entity, and attaches a
 * shield effect just below it; the effect is destroyed when the status is removed on exit.
 */
using UnityEngine;

public class Buff_Shield : BuffBase
{
    private GameObject _anim;

    public override string Name()
    {
        return "Shield";
    }

    public override void OnEnter(object param)
    {
        Inst.AddStatus(EEntityStatus.Shield);

        (Inst as GamePlayer).SetNoTouchExp( 0.4f );

        _anim = LoaderBase.CreateObj(PathManager.SpineFxPath + "fx_shield" );
        var pos  = Vector3.zero;
        // Places the effect 0.4 units below the entity; parenting it next makes it follow the
        // entity.
        pos.y   = -0.4f;
        _anim.transform.position   = Inst.Trans.position + pos;
        _anim.transform.SetParent( Inst.Trans );
        _anim.transform.localScale = Vector3.one;
    }

    public override bool OnUpdate()
    {
        if (--_frames <= 0)
        {
            return true;
        }
        return false;
    }

    public override void OnExit()
    {
        Inst.RemoveStatus(EEntityStatus.Shield);

        LoaderBase.DestoryObj( _anim, -1.0f );
    }
}
