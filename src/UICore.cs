/// <summary>
/// Shared UI settings.
/// </summary>
public class UICore : Singleton<UICore>
{
    /// <summary>
    /// Animations the avatar of a hero not yet chosen plays, one picked at random.
    /// </summary>
    public string[] randomAvatar = { "idle", "run" };
}
