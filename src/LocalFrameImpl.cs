/*
 * Converts network frames into pooled LocalFrameImpl objects holding eight inputs each. Convert
 * takes frames from a stack that Recycle refills. It returns one static list cleared on every
 * call, so callers must consume it before converting again.
 */
using System;
using System.Collections.Generic;
using netprotocol;

public class LocalFrameImpl : LocalFrame
{
    static int[] _buffer = new int[2];
    static List<LocalFrame> _returnList = new List<LocalFrame>();
    static Stack<LocalFrameImpl> _reservedFramesStack = new Stack<LocalFrameImpl>();

    public List<int> frameInputs;

    public LocalFrameImpl()
    {
        this.frameInputs = new List<int>();
    }

    public static void Recycle(LocalFrameImpl usedFrame)
    {
        _reservedFramesStack.Push(usedFrame);
    }

    public static List<LocalFrame> Convert(List<tFrame> netFrameList)
    {
        _returnList.Clear();
        for (int i = 0; i < netFrameList.Count; ++i)
        {
            LocalFrameImpl localFrameImpl = EnsureFrame();
            localFrameImpl.Expand(netFrameList[i]);

            _returnList.Add(localFrameImpl);
        }

        return _returnList;
    }

    static LocalFrameImpl EnsureFrame()
    {
        if (_reservedFramesStack.Count > 0)
        {
            return _reservedFramesStack.Pop();
        }

        return new LocalFrameImpl();
    }

    void Expand(tFrame netFrame)
    {
        this.frameInputs.Clear();

        this.frameSn = netFrame.frame_sn;
        // The arrival time is stamped at conversion, not taken from the network frame.
        this.receivedTime = TimeExtend.Seconds();

        _buffer[0] = netFrame.player_input_14;
        _buffer[1] = netFrame.player_input_58;

        for (int i = 0; i < 8; ++i)
        {
            // Inputs 0 to 3 come from the first word and 4 to 7 from the second, lowest byte
            // first; e.g. i = 5 reads bits 8 to 15 of the second word.
            int bufferIndex = i / 4;
            int delta = (i % 4) * 8;
            // Takes byte i%4 of the word, 0 to 255; the unsigned shift keeps bit 31 of the top
            // byte from spreading.
            int input = (0xff << delta & _buffer[bufferIndex]) >>> delta;

            frameInputs.Add(input);
        }
    }
}
