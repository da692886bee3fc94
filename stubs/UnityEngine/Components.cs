// Stand-in for the Unity engine's built-in components the game touches: renderers, camera,
// animator, audio source, particle system and canvas group. They keep their values; there is no
// rendering and no sound device. AudioSource keeps what plays, so a run can see it.

namespace UnityEngine
{
    public class Renderer : Component
    {
        public int sortingOrder;
        public Material sharedMaterial = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        public Color startColor = Color.white;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The first active camera (the engine picks the one tagged MainCamera).</summary>
        public static Camera main
        {
            get { return Object.FindObjectOfType<Camera>(); }
        }

        /// <summary>A screen point in pixels to the world, as an orthographic camera sees it.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 at = transform.position;
            return new Vector3(at.x + (position.x / Screen.width * 2 - 1) * orthographicSize * Screen.width / Screen.height,
                at.y + (position.y / Screen.height * 2 - 1) * orthographicSize, at.z + position.z);
        }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
        }

        public void Play(string stateName)
        {
        }

        public void SetFloat(string name, float value)
        {
        }
    }

    /// <summary>The sound device: keeps the clip, volume and play state.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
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
            LastOneShot = c;
        }

        /// <summary>The clip last played as a one-shot.</summary>
        public AudioClip LastOneShot;

        public static void PlayClipAtPoint(AudioClip c, Vector3 position)
        {
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource s = go.AddComponent<AudioSource>();
            s.clip = c;
            s.Play();
            Object.Destroy(go, c == null ? 0f : c.length);
        }
    }

    public class ParticleSystem : Component
    {
        public void Play(bool withChildren)
        {
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}
