using UnityEngine;

/// <summary>
/// Folders of the game's resources, the resource table and the local storage paths.
/// </summary>
public static class PathManager
{
    public static string UIPanelPath;
    public static string InputPath;
    public static string SoundPath;
    public static string SpineFxPath;
    public static string ParticleFxPath;
    public static string SpriteFxPath;
    public static string AvatarPath;
    public static string AvatarSkinPath;
    public static string BuffPath;
    public static string BulletPath;
    public static string HUDPath;
    public static string ItemPath;
    public static string ScenePath;
    public static string Reslst_Res_Path;

    /// <summary>
    /// Id of the resource table's own row in the table.
    /// </summary>
    public static int ReslstID = 1;

    public static void Init()
    {
        UIPanelPath = "UI/";
        InputPath = "Input/";
        SoundPath = "Sound/";
        SpineFxPath = "Fx/Spine/";
        ParticleFxPath = "Fx/Particle/";
        SpriteFxPath = "Fx/Sprite/";
        AvatarPath = "Avatar/";
        AvatarSkinPath = "Avatar/Skin/";
        BuffPath = "Buff/";
        BulletPath = "Bullet/";
        HUDPath = "HUD/";
        ItemPath = "Item/";
        ScenePath = "Scene/";
        Reslst_Res_Path = "Data/reslst";
    }

    /// <summary>
    /// Local storage as a URL, for WWW.
    /// </summary>
    public static string GetPersistentWWWPath()
    {
        return "file://" + GetPersistentIOPath();
    }

    /// <summary>
    /// Local storage as a file path.
    /// </summary>
    public static string GetPersistentIOPath()
    {
        return Application.persistentDataPath + "/";
    }
}
