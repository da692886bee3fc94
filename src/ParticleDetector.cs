/*
 * Destroys its GameObject once the time in seconds passed to StartDetector has elapsed, adding
 * Time.deltaTime each frame; until then, Update does nothing.
 */
using UnityEngine;


public class ParticleDetector : MonoBehaviour
{
    float _timeElapsed;
    bool _start;
    float _targetTime;
    public void StartDetector(float time)
    {
        _timeElapsed = 0;
        _targetTime = time;
        _start = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (_start)
            _timeElapsed += Time.deltaTime;
        else
            return;

        if (_timeElapsed >= _targetTime)
        {
            LoaderBase.DestoryObj(this.gameObject, -1f);
        }
    }

}
