/*
 * Runs the main menu's start-up and a button click under the engine loop, checking which clip the
 * music player plays and the sound manager's last one-shot sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class SoundTests
{
    /// <summary>
    /// It gives StartCoroutine a MonoBehaviour to run on.
    /// </summary>
    private class Runner : MonoBehaviour
    {
    }

    [Fact]
    public void MainMenuMusicFadesInThroughTheMusicPlayerAndButtonsSoundThroughTheSoundManager()
    {
        EngineLoop.Reset();
        Assert.True(MatchLevel.LoadResourceTable());

        new GameObject("runner").AddComponent<Runner>().StartCoroutine(new MainMenuStatus().Init());
        EngineLoop.Run(1f);
        AudioSource music = SingletonUnity<MusicManager>.Instance.GetMusicEmitter().GetComponent<AudioSource>();
        Assert.Equal("ui_x01", music.clip.name);
        Assert.True(music.isPlaying);
        // After one second, the volume sits between 0.2 and 0.5.
        Assert.InRange(music.volume, 0.2f, 0.5f);

        new GameObject("button").AddComponent<MyButton>().OnPointerClick(new PointerEventData());
        Assert.Equal("Landchange", SingletonUnity<SoundManager>.Instance.GetComponent<AudioSource>().LastOneShot.name);
    }
}
