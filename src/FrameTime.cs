/*
 * Keeps a global logical frame counter and converts between seconds and ticks at the logical rate
 * set by Init. Step advances the counter by one tick. The nested Timer measures deadlines against
 * that counter. Init must run before any conversion.
 */
using System;

public class FrameTime
{
	/*-------------- static field --------------*/
	private static int _tick;
	private static int _logicalFrameRate;
	private static int _renderFrameRate;

	/*-------------- static interface --------------*/
	public static void Init(int logicalFrameRate, int renderFrameRate)
	{
		_tick = 0;
		_logicalFrameRate = logicalFrameRate;
		_renderFrameRate = renderFrameRate;
	}

	public static int Tick { get { return _tick; } }
	/// <summary>
	/// Uses integer division, so at 30 LFPS tick 95 gives 3 seconds.
	/// </summary>
	public static int Seconds { get { return _tick / _logicalFrameRate; } }
	public static int LFPS { get { return _logicalFrameRate; } }
	public static int RFPS { get { return _renderFrameRate; } }
	public static float LR_FPS_Ratio { get { return (float) _logicalFrameRate / _renderFrameRate; } }

	public static void Step()
	{
		_tick += 1;
	}

	public static int NextTick(float seconds)
	{
		/* 向上取整(Math.Ceiling) */
		return Tick + ToTick(seconds);
	}
	
	public static int ToTick(float seconds)
	{
		// Rounds up, so at 30 LFPS 0.5 s is 15 ticks and 0.51 s is 16 ticks.
		return (int) Math.Ceiling(_logicalFrameRate * seconds);
	}

	public static float ToSeconds(int tick)
	{
		return (float) tick / _logicalFrameRate;
	}

	public class Timer
	{
		private int _nextExpireTick;

		/*-------------- property --------------*/
		public bool Timeout { get{ return FrameTime.Tick >= _nextExpireTick; } }
		/// <summary>
		/// Goes negative once the deadline has passed; a new Timer expires at tick 0.
		/// </summary>
		public int Left { get { return _nextExpireTick - FrameTime.Tick; } }

		/*-------------- interface --------------*/
		public void Next(float seconds)
		{
			_nextExpireTick = FrameTime.NextTick(seconds);
		}
	}
}
