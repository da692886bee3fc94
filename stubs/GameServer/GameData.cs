// Stand-in for the game's server: the data it plays by (heroes, bot names, daily missions, match
// rewards and room settings). The client's own tables in src/Resources must hold these ids.

/// <summary>
/// One daily mission as the server judges it: finished when progress reaches Condition, and worth
/// AwardMoney when claimed.
/// </summary>
public class MissionDef
{
    public int Id;
    public int Condition;
    public int AwardMoney;

    public MissionDef(int id, int condition, int awardMoney)
    {
        Id = id;
        Condition = condition;
        AwardMoney = awardMoney;
    }
}

/// <summary>
/// Constants of the stand-in. Hero ids are the keys of the client's hero table; a bot's nickname is
/// a row id of the client's random name table, 1 to RandomNameCount.
/// </summary>
public static class GameData
{
    public static readonly int[] HeroIds = { 1, 2, 3, 4, 5 };

    public const int RandomNameCount = 20;

    public const int SeatCount = 6;

    /// <summary>
    /// A bot takes a free seat this often while a room fills.
    /// </summary>
    public const double BotJoinSeconds = 1.0;

    public const int Fps = 20;

    public const int FrameRedundance = 2;

    public const int StartMoney = 1000;

    public const int WinnerMoney = 100;
    public const int LoserMoney = 40;
    public const int MvpMoney = 30;
    public const int WinnerExp = 100;
    public const int LoserExp = 40;

    public const int ExpPerLevel = 100;

    /// <summary>
    /// Mission 1: log in; 2: play three matches; 3: win a match; 12: share (the main menu reports
    /// it).
    /// </summary>
    public static readonly MissionDef[] DailyMissions =
    {
        new MissionDef(1, 1, 100),
        new MissionDef(2, 3, 200),
        new MissionDef(3, 1, 150),
        new MissionDef(12, 1, 50),
    };

    public const int LoginMission = 1;
    public const int PlayMission = 2;
    public const int WinMission = 3;

    /// <summary>
    /// Skins of a hero are numbered (tid - 1) * 20 + 1 onwards; this is the first.
    /// </summary>
    public static int FirstSkinOf(int tid)
    {
        return (tid - 1) * 20 + 1;
    }

    public static MissionDef FindMission(int id)
    {
        foreach (MissionDef def in DailyMissions)
        {
            if (def.Id == id)
            {
                return def;
            }
        }
        return null;
    }
}
