/// <summary>
/// 关闭类型
/// </summary>
public enum UICloseType
{
    /// <summary>
    /// 立刻删除窗口 
    /// </summary>
    Destroy,
    /// <summary>
    /// 隐藏窗口
    /// </summary>
    Hidden,
    /// <summary>
    /// 手动关闭窗口:手动打开必须手动关闭
    /// </summary>
    Manual
}
