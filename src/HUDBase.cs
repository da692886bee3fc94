using UnityEngine;

/// <summary>
/// A head-up display piece held by HUDCore: each frame it stands over its target, raised by the
/// offset.
/// </summary>
public class HUDBase : MonoBehaviour
{
    [SerializeField] private Vector3 _offset;

    private Transform _target;

    public Transform Target
    {
        get { return _target; }
        set { _target = value; }
    }

    /// <summary>
    /// Runs after the entities have moved; a destroyed target leaves the piece where it was.
    /// </summary>
    protected virtual void LateUpdate()
    {
        if (_target)
        {
            transform.position = _target.position + _offset;
        }
    }
}
