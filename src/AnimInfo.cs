/*
 * Holds a current and a target tick count, with no behavior.
 */
using UnityEngine;

public class AnimInfo
{
    public int CurTick;
    public int TargetTick;
}
