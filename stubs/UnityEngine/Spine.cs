// Stand-in for the Spine runtime and its Unity plug-in (namespaces Spine and Spine.Unity).
// Skeleton data is art and this project has none: a blank placeholder skeleton answers any
// animation name with one placeholder duration. An animation state's tracks advance with the
// frame loop, so IsComplete turns true after the animation's duration.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public string Name;
        public float Duration;

        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }
    }

    public class SkeletonData
    {
        /// <summary>Duration every placeholder animation has, in seconds.</summary>
        public static float PlaceholderDuration = 1f;

        private readonly Dictionary<string, Animation> _animations = new Dictionary<string, Animation>();

        /// <summary>
        /// Any non-empty name gives an animation in this stub, made once and kept with
        /// PlaceholderDuration; Spine returns null for a name the skeleton data does not hold.
        /// </summary>
        public Animation FindAnimation(string animationName)
        {
            if (string.IsNullOrEmpty(animationName))
                return null;
            Animation a;
            if (!_animations.TryGetValue(animationName, out a))
            {
                a = new Animation(animationName, PlaceholderDuration);
                _animations[animationName] = a;
            }
            return a;
        }
    }

    public class Skeleton
    {
        public bool FlipX;
    }

    public class AnimationStateData
    {
        public readonly SkeletonData SkeletonData;

        public AnimationStateData(SkeletonData data)
        {
            SkeletonData = data;
        }
    }

    public class TrackEntry
    {
        public Animation Animation;
        public bool Loop;
        public float TrackTime;
        public float TimeScale = 1f;

        public bool IsComplete
        {
            get { return TrackTime >= Animation.Duration; }
        }
    }

    public class ExposedList<T> : List<T>
    {
    }

    public class AnimationState
    {
        public readonly AnimationStateData Data;
        public readonly ExposedList<TrackEntry> Tracks = new ExposedList<TrackEntry>();

        public AnimationState(AnimationStateData data)
        {
            Data = data;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Animation a = Data.SkeletonData.FindAnimation(animationName);
            if (a == null)
                throw new ArgumentException("Animation not found: " + animationName, "animationName");
            while (Tracks.Count <= trackIndex)
                Tracks.Add(null);
            TrackEntry e = new TrackEntry { Animation = a, Loop = loop };
            Tracks[trackIndex] = e;
            return e;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < Tracks.Count ? Tracks[trackIndex] : null;
        }

        public void ClearTracks()
        {
            Tracks.Clear();
        }

        /// <summary>Advances every track; a looping track starts again at its end.</summary>
        public void Update(float delta)
        {
            foreach (TrackEntry e in Tracks.ToArray())
            {
                if (e == null)
                    continue;
                e.TrackTime += delta * e.TimeScale;
                float d = e.Animation.Duration;
                // Here a looping track's TrackTime goes back to 0 at its end, so IsComplete stays
                // false for it; in Spine TrackTime keeps growing and a looping track counts as
                // complete once it passes the end.
                if (e.Loop && d > 0 && e.TrackTime >= d)
                    e.TrackTime = 0f;
            }
        }
    }
}

namespace Spine.Unity
{
    public interface IAnimationStateComponent
    {
        AnimationState AnimationState { get; }
    }

    public interface ISkeletonComponent
    {
        Skeleton Skeleton { get; }
    }

    public class AtlasAsset : ScriptableObject
    {
        public void Clear()
        {
        }
    }

    public class SkeletonDataAsset : ScriptableObject
    {
        public AtlasAsset[] atlasAssets = new AtlasAsset[0];
        private SkeletonData _data;

        public void Clear()
        {
            _data = null;
        }

        /// <summary>
        /// Gives a blank SkeletonData made on the first call and kept until Clear, whatever quiet
        /// says; Spine's asset reads its data from the skeleton file.
        /// </summary>
        public SkeletonData GetSkeletonData(bool quiet)
        {
            if (_data == null)
                _data = new SkeletonData();
            return _data;
        }
    }

    /// <summary>Holds the skeleton and its animation state, advanced each frame.</summary>
    internal sealed class SkeletonCore
    {
        public Skeleton Skeleton;
        public AnimationState State;

        public void Initialize(SkeletonDataAsset asset, bool overwrite)
        {
            if (State != null && !overwrite)
                return;
            // With no asset this stub still builds a skeleton and a state over blank data, where
            // Spine's SkeletonRenderer leaves them unset.
            SkeletonData data = asset != null ? asset.GetSkeletonData(true) : new SkeletonData();
            Skeleton = new Skeleton();
            State = new AnimationState(new AnimationStateData(data));
        }
    }

    public class SkeletonRenderer : MonoBehaviour, ISkeletonComponent
    {
        public SkeletonDataAsset skeletonDataAsset;
        internal SkeletonCore _goSkeleton = new SkeletonCore();

        public Skeleton Skeleton
        {
            get
            {
                Initialize(false);
                return _goSkeleton.Skeleton;
            }
        }

        public virtual void Initialize(bool overwrite)
        {
            _goSkeleton.Initialize(skeletonDataAsset, overwrite);
        }
    }

    public class SkeletonAnimation : SkeletonRenderer, IAnimationStateComponent
    {
        public float timeScale = 1f;

        public AnimationState AnimationState
        {
            get
            {
                Initialize(false);
                return _goSkeleton.State;
            }
        }

        private void Update()
        {
            AnimationState.Update(Time.deltaTime * timeScale);
        }
    }

    public class SkeletonGraphic : UnityEngine.UI.Graphic, IAnimationStateComponent, ISkeletonComponent
    {
        public SkeletonDataAsset skeletonDataAsset;
        public float timeScale = 1f;
        internal SkeletonCore _goSkeleton = new SkeletonCore();

        public AnimationState AnimationState
        {
            get
            {
                Initialize(false);
                return _goSkeleton.State;
            }
        }

        public Skeleton Skeleton
        {
            get
            {
                Initialize(false);
                return _goSkeleton.Skeleton;
            }
        }

        public void Initialize(bool overwrite)
        {
            _goSkeleton.Initialize(skeletonDataAsset, overwrite);
        }

        private void Update()
        {
            AnimationState.Update(Time.deltaTime * timeScale);
        }
    }
}
