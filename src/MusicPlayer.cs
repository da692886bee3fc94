/*
 * Cross-fades the background music: each public call that fades stops the running fade coroutine
 * before starting its own, so only one fade drives the volume at a time.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the background music on its object's AudioSource, fading out the old piece and in the
/// new one.
/// </summary>
public class MusicPlayer : MonoBehaviour
{
    private AudioSource _source;
    private float _volume = 1f;
    private Coroutine _fade;

    private AudioSource Source
    {
        get
        {
            if (_source == null)
            {
                _source = GetComponent<AudioSource>();
            }
            return _source;
        }
    }

    public void playMusic(AudioClip clip, float fadeOut, float fadeIn)
    {
        if (_fade != null)
        {
            StopCoroutine(_fade);
        }
        _fade = StartCoroutine(change(clip, fadeOut, fadeIn));
    }

    public void pauseMusic()
    {
        Source.Pause();
    }

    public void unpauseMusic()
    {
        Source.UnPause();
    }

    public void stopMusic(float fadeOut)
    {
        if (_fade != null)
        {
            StopCoroutine(_fade);
        }
        // A null clip makes change fade out and stop without starting a new piece.
        _fade = StartCoroutine(change(null, fadeOut, 0));
    }

    public void setMusicVolume(float volume, float duration)
    {
        // The level is stored even if this fade is cut short, so the next playMusic fades in to
        // it.
        _volume = volume;
        if (_fade != null)
        {
            StopCoroutine(_fade);
        }
        _fade = StartCoroutine(fadeTo(volume, duration));
    }

    private IEnumerator change(AudioClip clip, float fadeOut, float fadeIn)
    {
        if (Source.isPlaying)
        {
            yield return fadeTo(0, fadeOut);
            Source.Stop();
        }
        if (clip == null)
        {
            yield break;
        }
        Source.clip = clip;
        // With no fade-in, the clip starts at the set volume and fadeTo just writes that value
        // again.
        Source.volume = fadeIn > 0 ? 0 : _volume;
        Source.Play();
        yield return fadeTo(_volume, fadeIn);
    }

    private IEnumerator fadeTo(float volume, float duration)
    {
        float from = Source.volume;
        // A duration of zero or less skips the loop, and the final assignment sets the exact
        // target even when t overshoots it.
        for (float t = 0; t < duration; t += Time.deltaTime)
        {
            Source.volume = Mathf.Lerp(from, volume, t / duration);
            yield return null;
        }
        Source.volume = volume;
    }
}
