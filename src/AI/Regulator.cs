using UnityEngine;

namespace AI
{
    /// <summary>
    /// Lets an update run a given number of times per second of frame time, so it follows the
    /// synchronised ticks and not the render clock.
    /// </summary>
    public class Regulator
    {
        int _periodTick;
        int _nextTick;

        public Regulator(float updatesPerSecond)
        {
            _periodTick = Mathf.Max(1, FrameTime.ToTick(1f / updatesPerSecond));
            // The first run falls on a drawn tick within one period, so regulators made on the same
            // tick do not all run together; RandomEx keeps the draw the same on every client.
            _nextTick = FrameTime.Tick + RandomEx.Range(0, _periodTick - 1);
        }

        /// <summary>
        /// True at most once per period; a true answer starts the next period.
        /// </summary>
        public bool isReady()
        {
            if (FrameTime.Tick < _nextTick)
            {
                return false;
            }

            _nextTick = FrameTime.Tick + _periodTick;
            return true;
        }
    }
}
