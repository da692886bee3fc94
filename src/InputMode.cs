/// <summary>
/// Recode is 0 and so is the default value of an InputMode field.
/// </summary>
public enum InputMode
{
    /// <summary>
    /// 录制
    /// </summary>
    Recode,

    /// <summary>
    /// 播放
    /// </summary>
    Play
}
