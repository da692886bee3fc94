/*
 * Loops a set of scene animations: it plays every clip in _clips in order, then pauses for a
 * random time between minRate and maxRate before repeating. Update steps the coroutine by hand
 * once per frame.
 */
using UnityEngine;
using System.Collections;

public class SceneAnimatior : MonoBehaviour
{
    public AnimationClip[] _clips;
    public float minRate;
    public float maxRate;

    Animate _animate;
    Routine _curRoutine;

    public SceneAnimatior()
    {

    }

    void Start()
    {
        Application.targetFrameRate = 60;
        _animate = GetComponent<Animate>();
        _curRoutine = Routine.Create(playSceneAnim());
    }

    IEnumerator playSceneAnim()
    {
        while(true)
        {
            for(int i = 0; i < _clips.Length; ++i)
            {
                yield return _animate.PlayInRoutine(_clips[i].name, false, true);
            }
            {
                float nextRate = UnityEngine.Random.Range(minRate, maxRate);
                // Pause length in frames; for example, a rate of 2.5 at 60 frames per second gives
                // 150.
                yield return FrameCounter.Create((int)(Application.targetFrameRate * nextRate));
            }
        }
    }

    void Update()
    {
        _curRoutine.MoveNext();
    }
}
