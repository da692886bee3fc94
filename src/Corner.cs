/*
 * Walkway corner exposing a serialized corner direction, and after each camp change it redirects
 * the inherited render target to its Spr renderer.
 */
using UnityEngine;

public class Corner : WalkWay
{
    [SerializeField]
    private Vector2 _cornerDir;
    public SpriteRenderer Spr;



    public Corner()
    {
    }

    public Vector2 CornerDir
    {
        get { return _cornerDir; }
    }

    public override void ChangeCamp(EGameCamp camp)
    {
        base.ChangeCamp(camp);
        _sprRender = Spr;
    }


}
