/// <summary>
/// 技能类型
/// </summary>
public enum ESkillType
{
    /// <summary>
    /// None = 0 makes a default-initialised skill type mean no skill rather than a real kind.
    /// </summary>
    None = 0,
    /// <summary>
    /// 固定技能
    /// </summary>
    Fixed = 1,
    /// <summary>
    /// 大招
    /// </summary>
    Super = 2,
    /// <summary>
    /// 被动技能
    /// </summary>
    Passive = 3,
}
