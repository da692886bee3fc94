/*
 * Entity event kinds numbered from one, so zero names no member.
 */
using UnityEngine;

public enum EEntityEvent
{
    UseItem = 1,
    KillHostile,
    OccupySucceed,
    Death,
    Finish,
    ChangeToSheepBegin,
    ChangeToSheepEnd,
    Touched ,
}
