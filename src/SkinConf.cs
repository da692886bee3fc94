using UnityEngine;

/// <summary>
/// 皮肤配置
/// </summary>

public enum SkinConf
{
    /// <summary>
    /// The enum is used only to hold a constant; the value 20 is the cap on skins for each role.
    /// </summary>
    MaxSkinEachRole = 20,
}
