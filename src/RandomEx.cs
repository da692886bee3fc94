/*
 * Generates seeded pseudo-random integers. Each Range call bumps a step counter, adds it to the
 * state and applies a multiplicative step modulo 0x7fffffff, so the same seed replays the same
 * sequence. RandomEx wraps one shared instance, which Init must create before any draw.
 */
using System;

public class RandomEx_Exclusive
{
    public RandomEx_Exclusive(int seed)
    {
        _multiple = seed & 0x7fffffff;
    }

    public int Range(int low, int high)
    {
        _jump++;
        _multiple += _jump;

        _multiple = _multiple * 61439 % 0x7fffffff;
        // With seed 5, the first call makes the state 6 * 61439 = 368634, and Range(0, 9) returns
        // 368634 % 10 = 4; both bounds are inclusive.
        return low + (int)(_multiple % (high - low + 1));
    }

    private long _multiple;
    private long _jump;
}

public class RandomEx
{
    public static void Init(int seed)
    {
        _rand = new RandomEx_Exclusive(seed);
    }

    public static int Range(int low, int high)
    {
        return _rand.Range(low, high);
    }

    public static float Rand01()
    {
        float rnd = _rand.Range(0x0000, 0xFFFF);
        return rnd / 0xFFFF;
    }

    private static RandomEx_Exclusive _rand;
}
