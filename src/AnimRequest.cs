/*
 * Lets a coroutine yield until a Spine track entry finishes playing; with a null track the wait
 * ends at once.
 */
using Spine;
using UnityEngine;

public class AnimRequest : CustomYieldInstruction
{
	private TrackEntry _track;

	public AnimRequest(TrackEntry track)
	{
		_track = track;
	}

	public override bool keepWaiting
	{
        get
        {
            if(_track != null)
            {
                return !_track.IsComplete;
            }
            return false;
        }
	}
}
