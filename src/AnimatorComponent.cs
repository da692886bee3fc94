/*
 * Forwards play and float-parameter calls to an Animator, looking one up in the object's children
 * on first use when none was assigned in the inspector.
 */
using UnityEngine;

public class AnimatorComponent : ComponentBase
{
    [SerializeField]
    Animator _animator;

    //animations
    public void     Play( string clipName )
    {
        guarantee();
        _animator.Play(clipName);
    }

    public void SetFloat( string id, float value )
    {
        guarantee();
        _animator.SetFloat( id, value );
    }

    void guarantee()
    {
        if( _animator == null )
        {
            _animator = GetComponentInChildren<Animator>();
        }
    }

}
