using System.Collections.Generic;
using netprotocol;

/// <summary>
/// One daily mission of the account: id, status (0 open, 1 finished, 2 awarded) and progress.
/// </summary>
public class data_cs
{
    public int mID;
    public int mStatus;
    public int mProgress;
}

/// <summary>
/// The account's daily missions by id.
/// </summary>
public class MissionDaily
{
    public Dictionary<int, data_cs> Mission = new Dictionary<int, data_cs>();
}

/// <summary>
/// The logged-in player: ids, nickname, money, heroes, skins, missions and rank.
/// </summary>
public class Account : Singleton<Account>
{
    public string PID;
    public string SID;
    public int KConn;
    public string Nickname;
    public int Money;
    public int RMB;
    public int TotalMatchCount;

    private Dictionary<int, tRole> _roles = new Dictionary<int, tRole>();
    private MissionDaily _missionDaily = new MissionDaily();
    private RankInfo _rank = new RankInfo();

    /// <summary>
    /// True until the account has finished a match.
    /// </summary>
    public bool isFirstPlaying
    {
        get { return TotalMatchCount == 0; }
    }

    public RankInfo Rank
    {
        get { return _rank; }
    }

    public bool isMaster(string pid)
    {
        return pid == PID;
    }

    public void Init(LoginGateToC data)
    {
        KConn = data.kconn;
        PID = data.user.pid;
        SID = data.user.short_id;
        Nickname = data.user.nickname;
        Money = data.user.money;
        RMB = data.user.rmb;
        TotalMatchCount = data.user.total_match_count;

        _roles.Clear();
        foreach (tRole role in data.role)
        {
            _roles[role.tid] = role;
        }

        _missionDaily = new MissionDaily();
        if (data.mission_daily != null)
        {
            foreach (tMission m in data.mission_daily.mission)
            {
                _missionDaily.Mission[m.id] = new data_cs { mID = m.id, mStatus = m.status, mProgress = m.progress };
            }
        }

        _rank = new RankInfo();
        rankTabelProp rank;
        if (rankTabel._tabel.TryGetValue(data.user.rank_info, out rank))
        {
            _rank.rank_level = rank.name;
            _rank.level_count = rank.level_count;
            _rank.star_count = rank.star_count;
        }
    }

    /// <summary>
    /// The heroes the account owns, by hero id.
    /// </summary>
    public Dictionary<int, tRole> GetAllRoles()
    {
        return _roles;
    }

    /// <summary>
    /// Id of the n-th skin of a hero: each hero has 20 skin ids, the first being its own.
    /// </summary>
    public int SkinIdOfRole(int tid, int n)
    {
        return (tid - 1) * (int)SkinConf.MaxSkinEachRole + n;
    }

    public MissionDaily GetMissionDaily()
    {
        return _missionDaily;
    }
}
