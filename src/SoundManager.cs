/*
 * Loads a clip from PathManager.SoundPath plus the id on each call and plays it, skipping ids that
 * load nothing; only the unpositioned form uses the shared AudioSource.
 */
using UnityEngine;

/// <summary>
/// Plays the game's short sounds, loaded by name from the sound folder.
/// </summary>
public class SoundManager : SingletonUnity<SoundManager>
{
    private AudioSource _source;

    public void Init()
    {
        if (_source == null)
        {
            _source = gameObject.AddComponent<AudioSource>();
        }
    }

    public void PlaySound(string id)
    {
        AudioClip clip = LoaderBase.LoadAsset<AudioClip>(PathManager.SoundPath + id);
        if (clip != null)
        {
            // Creates the source on first use, so playing works without a prior Init call.
            Init();
            _source.PlayOneShot(clip);
        }
    }

    public void PlaySound(string id, Vector3 pos)
    {
        AudioClip clip = LoaderBase.LoadAsset<AudioClip>(PathManager.SoundPath + id);
        if (clip != null)
        {
            AudioSource.PlayClipAtPoint(clip, pos);
        }
    }
}
