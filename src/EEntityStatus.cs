using UnityEngine;

/// <summary>
/// 角色状态
/// </summary>
public enum EEntityStatus
{
    /// <summary>
    /// Statuses are bit flags, so several can be held at once by OR-ing them together; None must
    /// stay 0 so that an empty set tests false.
    /// </summary>
    None = 0,   //表示没有状态
    Stun = 1 << 0,   //眩晕
    Dead = 1 << 1,   //死亡
    Stand = 1 << 2,   //站立
    Shield = 1 << 3,   //护盾
    Stealth = 1 << 4,   //潜行
    NoMove = 1 << 5,   //不受移动和方向的指令
    NoItem = 1 << 6,   //不能使用道具
    NoSuperSkill = 1 << 7,   //不能使用大招
    /// <summary>
    /// The highest bit used is 1 &lt;&lt; 13; a new status needs the next unused bit, not the next
    /// integer.
    /// </summary>
    ChangeToSheep = 1 << 8,   //变成小绵羊
    AutoRebirth = 1 << 9,
    Buff_Shield = 1 << 10,
    Invincible = 1 << 11,
    BeInvincible = 1 << 12,
    Frozen = 1 << 13,
}
