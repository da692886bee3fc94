// Stand-in for the Unity engine's built-in components the game touches: renderers, camera,
// animator, audio source, particle system and canvas group. They keep their values; there is no
// rendering and no sound device. AudioSource keeps what plays, so a run can see it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public Material sharedMaterial = new Material();
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public bool flipY;
    }

    public class TrailRenderer : Renderer
    {
        public Color startColor = Color.white;
        public Color endColor = Color.white;
        public float time = 1f;

        public void Clear()
        {
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;

        public static Camera main
        {
            get { return Object.FindObjectOfType<Camera>(); }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return position;
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    /// <summary>Keeps the triggers set and the state played.</summary>
    public class Animator : Behaviour
    {
        public readonly List<string> Triggers = new List<string>();
        public string CurrentState;
        public float speed = 1f;

        public void SetTrigger(string name)
        {
            Triggers.Add(name);
        }

        public void ResetTrigger(string name)
        {
            Triggers.Remove(name);
        }

        public void Play(string stateName)
        {
            CurrentState = stateName;
        }

        public readonly Dictionary<string, float> Floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value)
        {
            Floats[name] = value;
        }
    }

    /// <summary>The sound device: keeps the clip, volume and play state.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        public bool playOnAwake;
        private bool _playing;
        private float _startTime;

        public bool isPlaying
        {
            get { return _playing && (loop || clip == null || Time.time - _startTime < clip.length); }
        }

        public void Play()
        {
            _playing = true;
            _startTime = Time.time;
        }

        public void Pause()
        {
            _playing = false;
        }

        public void UnPause()
        {
            _playing = true;
        }

        public void Stop()
        {
            _playing = false;
        }

        public void PlayOneShot(AudioClip c)
        {
            PlayOneShot(c, 1f);
        }

        public void PlayOneShot(AudioClip c, float volumeScale)
        {
            LastOneShot = c;
        }

        /// <summary>The clip last played as a one-shot.</summary>
        public AudioClip LastOneShot;

        public static void PlayClipAtPoint(AudioClip c, Vector3 position)
        {
            PlayClipAtPoint(c, position, 1f);
        }

        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume)
        {
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource s = go.AddComponent<AudioSource>();
            s.clip = c;
            s.volume = volume;
            s.Play();
            Object.Destroy(go, c == null ? 0f : c.length);
        }
    }

    public class AudioListener : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        private bool _playing;

        public bool isPlaying
        {
            get { return _playing; }
        }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool withChildren)
        {
            _playing = true;
        }

        public void Stop()
        {
            _playing = false;
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public sealed class Canvas : Behaviour
    {
        public int sortingOrder;
        public bool overrideSorting;
    }
}
