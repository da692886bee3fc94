/// <summary>
/// 摇杆位置
/// </summary>
public enum EInputAbiltySite
{
    /// <summary>
    /// 攻击键
    /// </summary>
    Attack = 0,
    /// <summary>
    /// 大招键
    /// </summary>
    Super = 1,
    /// <summary>
    /// 摇杆1
    /// </summary>
    Site1 = 2,
    /// <summary>
    /// 摇杆2
    /// </summary>
    Site2 = 3,
}
