/// <summary>
/// 打开类型
/// </summary>
public enum UIOpenType
{
    /// <summary>
    /// 打开窗口：打开一个x窗口，关闭其他窗口
    /// </summary>
    Open,
    /// <summary>
    /// 叠加打开窗口:打开一个x窗口，不关闭其他窗口
    /// </summary>
    AddOpen,
}
