/*
 * Drives a Spine skeleton found among this object's children: it plays animations on track 0, sets
 * speed and flip, and reports clip lengths. The skeleton component is looked up lazily, since each
 * method that needs it calls Initialize while the cached reference is null, and Initialize also
 * reloads the skeleton data and clears all tracks. Clean drops the reference so the next call
 * repeats that work, while Destroy also destroys the skeleton component.
 */
using System.Collections;
using UnityEngine;

public class Animate : ComponentBase
{
    private Transform _cacheTrans;
    private Spine.Unity.IAnimationStateComponent _sa;

    public Animate()
    {
    }

    public Transform Transform
    {
        get { return _cacheTrans; }
    }

    private void Awake()
    {
        _cacheTrans = transform;
    }

    public void Play(string name, bool loop, bool interruptSelf = true)
    {
        Internalplay(name, loop, interruptSelf);
    }


    public IEnumerator PlayInRoutine(string name, bool loop, bool interruptSelf = true)
    {
        // Yields an AnimRequest around the entry from Internalplay, which is null when the play
        // was skipped.
        yield return new AnimRequest(Internalplay(name, loop, interruptSelf));
    }

    public void SetTimeScale(float timeScale)
    {
        if (_sa == null)
            Initialize();

        // Only SkeletonAnimation and SkeletonGraphic receive the scale; any other component type
        // is left unchanged.
        if (_sa as Spine.Unity.SkeletonAnimation)
            ((Spine.Unity.SkeletonAnimation) _sa).timeScale = timeScale;
        else if (_sa as Spine.Unity.SkeletonGraphic)
            ((Spine.Unity.SkeletonGraphic) _sa).timeScale = timeScale;
    }

    // 角色隐身
    public void SetVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }

    // flip
    public void Flip(bool flipX)
    {
        if (_sa == null)
            Initialize();

        ((Spine.Unity.ISkeletonComponent) _sa).Skeleton.FlipX = flipX;
    }

    // 销毁自己
    public override void Destroy()
    {
        if (_sa != null)
            _sa.Destroy();
        _sa = null;

        // Removes only this component, not its GameObject.
        Destroy(this);
    }

    public void Clean()
    {
        // Unlike Destroy, this leaves the skeleton component alive.
        _sa = null;
    }

    public float Duration(string name)
    {
        if (_sa == null)
            Initialize();

        Spine.Animation animation = _sa.AnimationState.Data.SkeletonData.FindAnimation(name);
        // An unknown name gives 0.
        return animation != null ? animation.Duration : 0.0f;
    }

    public override string ToString()
    {
        return "\t\tAnimate\r\n";
    }

    // =======private method=========

    private Spine.TrackEntry Internalplay(string name, bool loop, bool interruptSelf = true)
    {
        if (_sa == null)
            Initialize();

        if (_sa.AnimationState.Tracks.Count > 0)
        {
            Spine.TrackEntry current = _sa.AnimationState.GetCurrent(0);
            // With interruptSelf true, an unfinished animation of the same name is not restarted
            // and null is returned; with false it starts over.
            if (current != null && !current.IsComplete && current.Animation.Name == name && interruptSelf)
                return null;
        }

        Spine.TrackEntry track = _sa.AnimationState.SetAnimation(0, name, loop);
        if (track != null)
        {
            // Each new entry starts at its own speed of 1.
            track.TimeScale = 1.0f;
        }
        else
            Initialize();

        return track;
    }

    private void Initialize()
    {
        _sa = gameObject.GetComponentInChildren<Spine.Unity.IAnimationStateComponent>();
        reloadAnimationData();

        // After a lookup, playback starts from empty tracks.
        _sa.AnimationState.ClearTracks();
    }

    private void reloadAnimationData()
    {
        Spine.Unity.SkeletonRenderer skeletonRenderer = _sa as Spine.Unity.SkeletonRenderer;
        if (skeletonRenderer)
        {
            if (skeletonRenderer.skeletonDataAsset != null)
            {
                foreach (Spine.Unity.AtlasAsset  atlas in skeletonRenderer.skeletonDataAsset.atlasAssets)
                    if (atlas != null)
                        atlas.Clear();

                // Clearing the atlases and skeleton data before Initialize(true) makes the asset
                // load again.
                skeletonRenderer.skeletonDataAsset.Clear();
            }

            skeletonRenderer.Initialize(true);
        }
    }
}
