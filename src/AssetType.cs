//资源类型
public enum AssetType
{
    //Config data
    Data = 1,
    /// <summary>
    /// Members after Data take consecutive values, so Sprite is 2; inserting a member shifts every
    /// later value, including any stored in the res table's res_type column.
    /// </summary>
    Sprite,
    //UI prefab
    UI,
    //文字
    Language,
    //FX prefab
    Fx,
    Scene,
    Ability,
    Sound,
    Avatar,
    Buff,
    Emotion,
    Input
}
