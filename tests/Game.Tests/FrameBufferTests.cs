/*
 * Feeds FrameBuffer frames out of order and checks three things. It parks frames that arrive ahead
 * of the next expected one, and reports the missing range once time passes. Once the gap is
 * filled, it plays all six frames in order.
 */
using System.Collections.Generic;
using Xunit;

public class FrameBufferTests
{
    private static List<LocalFrame> Frames(params int[] sns)
    {
        List<LocalFrame> list = new List<LocalFrame>();
        foreach (int sn in sns)
            list.Add(new LocalFrame { frameSn = sn });
        return list;
    }

    [Fact]
    public void FramesTooFarAheadAreReportedLostAndPlayInOrderOnceFilled()
    {
        FrameBuffer buffer = new FrameBuffer();
        buffer.Init(20, 2);
        buffer.AddList(Frames(6, 5), false);
        Assert.Equal(2, buffer._abnormalBuffer.Count);

        int first = 0, last = 0;
        Assert.False(buffer.isLost(0f, ref first, ref last));
        Assert.True(buffer.isLost(1f, ref first, ref last));
        // Frames 5 and 6 are held, so the gap reported is 1 through 4.
        Assert.Equal((1, 4), (first, last));

        Assert.True(buffer.AddLostList(Frames(4, 3, 2, 1)));
        List<int> played = new List<int>();
        float start = UnityEngine.Time.realtimeSinceStartup + 1f;
        for (float now = start; now < start + 100 && played.Count < 6; now += 0.05f)
            foreach (LocalFrame f in buffer.Next(now))
                played.Add(f.frameSn);
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, played);
    }
}
