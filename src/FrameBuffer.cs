/*
 * Jitter buffer for numbered frames. AddList moves frames into _buffer in sequence order, stashes
 * lists that start too far ahead in _abnormalBuffer, and drains the stash once the gap before it
 * fills. isLost times out a gap and reports its range once, and AddLostList feeds resent frames
 * back. Next releases one paced frame per tick, or a burst when the buffer grows past twice the
 * desired count, which Add re-estimates from arrival jitter.
 */
using System;
using System.Collections.Generic;

public class LocalFrame
{
    public int frameSn;
    public float receivedTime;
}

public class FrameBuffer
{
    private struct Config
    {
        public static float MAX_LATENCY_TOLERANCE = 0.15f; //缓冲池延迟最大容忍值
        public static float MAX_JITTER_TOLERANCE = 0.008f; //抖动最大容忍值,超过则开始增加缓冲储量（均方差）
        public static float EVALUATE_DURATION = 3f;        //评估周期
    }

    private class PollFrameContext
    {
        public int firstSn;
        public int lastSn;
        /// <summary>
        /// Deadline, on the caller's clock, after which the gap counts as lost.
        /// </summary>
        public float expire;
        /// <summary>
        /// Set when the range is reported, so a gap is reported once until AddList moves past the
        /// range.
        /// </summary>
        public bool emitted;
    }

    private enum State
    {
        waiting = 1,
        playing = 2
    }

    private State _state;
    private int _desiredCount;
    private int _nextFrameSn;
    private int _frameRedundance;
    private float _fixedTick;
    private float _nextPlayTime;
    private List<LocalFrame> _buffer;

    private float _lastReceivedTime;
    private float _maxJitter;
    private List<float> _sampleJitter;

    private PollFrameContext _pfContext;
    public SortedDictionary<int, LocalFrame> _abnormalBuffer;
    private List<LocalFrame> _framesToPlay;

	private GameLog _log;
    private float _nextLogTime;

    /// <summary>
    /// frameRedundance is how far past the expected number a list may start and still be buffered
    /// directly.
    /// </summary>
    public void Init(int fps, int frameRedundance, GameLog log = null)
    {
        _state = State.waiting;
        _desiredCount = 2;
        _nextFrameSn = 1;

        _frameRedundance = frameRedundance;
        _fixedTick = 1f / fps;
        _buffer = new List<LocalFrame>();

        _abnormalBuffer = new SortedDictionary<int, LocalFrame>();

        _lastReceivedTime = 0;
        _maxJitter = 0;
        _sampleJitter = new List<float>();

        _framesToPlay = new List<LocalFrame>();

		_log = log;
    }

    public void Update()
    {
    }

    public void AddList(List<LocalFrame> frameList, bool ignoreRedundanceLimit)
    {
        // frameList[0] is the newest frame and must exist. E.g. expecting 5 with list 9..5 gives
        // 4: with redundance 4 or more, or the limit ignored, frames 5 to 9 are buffered and 10
        // becomes expected; with redundance 2 all five are stashed.
        int overflowCount = frameList[0].frameSn - _nextFrameSn;

        if (overflowCount < 0)
        {
            // The newest frame is below the expected number, so nothing in the list is new.
            return;
        }

        else if (overflowCount > _frameRedundance && !ignoreRedundanceLimit)
        {
            foreach (LocalFrame frame in frameList)
            {
                if (!_abnormalBuffer.ContainsKey(frame.frameSn))
                {
                    _abnormalBuffer.Add(frame.frameSn, frame);
                }
            }
        }

        else
        {
            // Lists come newest first, so frameList[overflowCount] is the expected frame; walking
            // down to index 0 buffers it and each newer one in order. The list is assumed
            // consecutive.
            for (int i = overflowCount; i >= 0; i--)
            {
                Add(frameList[i], true);
            }

            // Add advances the expected number, so this walks consecutive stashed keys; a gap or a
            // key below it stops the walk.
            if (_abnormalBuffer.ContainsKey(_nextFrameSn))
            {
                int sn;
                List<int> keys = new List<int>(_abnormalBuffer.Keys);
                for (int i = 0; i < keys.Count; ++i)
                {
                    sn = keys[i];
                    if (sn != _nextFrameSn)
                    {
                        break;
                    }

                    Add(_abnormalBuffer[sn], false);
                }
            }

            if (_pfContext != null)
            {
                // The pending lost range is covered, so a later gap gets a fresh context;
                // otherwise the range now starts at the new expected number.
                if (_nextFrameSn > _pfContext.lastSn)
                {
                    _pfContext = null;
                }
                else
                {
                    _pfContext.firstSn = _nextFrameSn;
                }
            }
        }
    }

    public bool AddLostList(List<LocalFrame> lostList)
    {
        if (lostList.Count == 0)
        {
            return false;
        }

        if (_pfContext == null)
        {
            return true;
        }

        AddList(lostList, true);
        return true;
    }

    public List<LocalFrame> Next(float now)
    {
        // The returned list is reused, so its contents hold only until the next call.
        _framesToPlay.Clear();
            
        int bufferCount = _buffer.Count;
        int desiredCount = GetDesiredCount();

        // With desired 2: up to 4 held frames play one per call at most, paced by time; at 7 held,
        // 5 are released at once and 2 kept.
        if(bufferCount <= desiredCount * 2)
        {
            if(isAbleToPlay(now))
            {
                if(_buffer.Count > 0)
                {
                    UpdateNextPlayTime();
                    _framesToPlay.Add(_buffer[0]);
                    _buffer.RemoveAt(0);
                }
                else
                {
                    _state = State.waiting;
                }
            }
        }
        else
        {
            for (int i = bufferCount - desiredCount; i > 0; --i)
            {
                _framesToPlay.Add(_buffer[0]);
                _buffer.RemoveAt(0);
            }
        }

        return _framesToPlay;
    }

    public bool isLost(float now, ref int firstSn, ref int lastSn)
    {
        if (_abnormalBuffer.Count == 0)
        {
            return false;
        }

        if (_pfContext == null)
        {
            _pfContext = new PollFrameContext();
            SortedDictionary<int, LocalFrame>.KeyCollection.Enumerator it = _abnormalBuffer.Keys.GetEnumerator();
            it.MoveNext();

            _pfContext.firstSn = _nextFrameSn;
            // The gap spans the expected number up to just before the smallest stashed number.
            _pfContext.lastSn = it.Current - 1;
            // E.g. redundance 2 at 30 fps gives (2 + 1) × 1/30 × 2 = 0.2 s of waiting.
            float expire = (_frameRedundance + 1) * _fixedTick * 2;
            _pfContext.expire = now + expire;
        }

        if(_pfContext.emitted)
        {
            return false;
        }

        bool isLost = now > _pfContext.expire && !_pfContext.emitted;
        if (isLost)
        {
            firstSn = _pfContext.firstSn;
            lastSn = _pfContext.lastSn;
            _pfContext.emitted = true;
        }
        return isLost;
    }

    public bool isUploadable()
    {
        return _buffer.Count > 0 && _buffer.Count <= GetDesiredCount() + _frameRedundance;
    }

    public new string ToString()
    {
        return string.Format("Desired: {0}, Holding: {1}", GetDesiredCount(), _buffer.Count);
    }

    private void Add(LocalFrame frame, bool isNormal)
    {
        _nextFrameSn = frame.frameSn + 1;
        _buffer.Add(frame);
        _abnormalBuffer.Remove(frame.frameSn);

        EvaluateDesiredCount(frame.receivedTime);

        if (_state == State.waiting && _buffer.Count >= GetDesiredCount())
        {
            _state = State.playing;
            // Pacing starts on realtimeSinceStartup, so Next must be given times on that clock.
            _nextPlayTime = UnityEngine.Time.realtimeSinceStartup;
        }
    }

    private void EvaluateDesiredCount(float now)
    {
        float jitter = 0;
        if(_lastReceivedTime > 0)
        {
            // How far the gap between arrivals is from one tick; the first frame, with no earlier
            // time, counts as 0.
            jitter = Math.Abs(now - _lastReceivedTime - _fixedTick);
        }
        _lastReceivedTime = now;
        _maxJitter = Math.Max(_maxJitter, jitter);
        _sampleJitter.Add(jitter);

        // Evaluates once more than EVALUATE_DURATION / tick samples exist, just over 90 at 30 fps,
        // then starts a new window.
        if(_sampleJitter.Count > Config.EVALUATE_DURATION / _fixedTick)
        {
            float realJitter = CalcStandardDeviation(_sampleJitter);
            if(realJitter > Config.MAX_JITTER_TOLERANCE)
            {
                float maxChange = Math.Max(_desiredCount * 0.5f, 1);
                // E.g. desired 2, tick 1/30 and max jitter 0.05 s give max(1, 1) + ceil(1.5) = 3;
                // a calm window lowers the count by 1 instead.
                double desiredCount = maxChange + Math.Ceiling(_maxJitter / _fixedTick);
                UpdateDesiredCount((int)desiredCount);
            }
            else
            {
                UpdateDesiredCount(_desiredCount - 1);
            }
            _maxJitter = 0;
            _sampleJitter.Clear();
        }
    }

    private void UpdateDesiredCount(int desiredCount)
    {
        _desiredCount = desiredCount;
        // Capped at ceil(0.15 / tick), 5 at 30 fps, and floored at 1.
        _desiredCount = Math.Min(_desiredCount, (int)Math.Ceiling(Config.MAX_LATENCY_TOLERANCE / _fixedTick));
        _desiredCount = Math.Max(_desiredCount, 1);
    }

    private float CalcStandardDeviation(List<float> list)
    {
        if (list.Count < 2)
        {
            return 0;
        }

        float average = 0;
        foreach (float item in list)
        {
            average += item;
        }
        average /= list.Count;

        float sum = 0;
        foreach (float item in list)
        {
            sum += (float)Math.Pow(item - average, 2);
        }
        // Divides by n - 1, the sample form.
        sum /= list.Count - 1;

        return (float)Math.Sqrt(sum);
    }

    private int GetDesiredCount()
    {
        return _desiredCount;
    }

    private bool isAbleToPlay(float now)
    {
        return _state == State.playing && now > _nextPlayTime;
    }

    private void UpdateNextPlayTime()
    {
        float multiple = 1f;
        if(_buffer.Count > GetDesiredCount())
        {
            // A backlog shortens the step: tick 1/30 with 3 held, counted before the frame is
            // removed, gives about 0.011 s.
            multiple = _buffer.Count;
        }
        _nextPlayTime += _fixedTick / multiple;
    }

	private void LogFormat(string format, params object[] parameters)
	{
		if (_log != null)
		{
			_log.LogFormat(format, parameters);
		}
	}
}
