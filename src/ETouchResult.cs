/// <summary>
/// 碰撞的结果
/// </summary>
public enum ETouchResult
{
    /// <summary>
    /// 什么都没发生
    /// </summary>
    Nothing = 0,
    /// <summary>
    /// 硬直--后续会有眩晕替代
    /// </summary>
    Stun = 1,
    /// <summary>
    /// 死亡--后续可能有海星替代
    /// </summary>
    Death = 2,
    /// <summary>
    /// 防护罩救起--钼钛细带替代
    /// </summary>
    Rescured = 3,
    /// <summary>
    /// 防御中，没有受到伤害
    /// </summary>
    Guarded = 4
}
