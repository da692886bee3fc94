// Stand-in for the game's server: accounts kept in memory by pid, with their roles, money, match
// counters and daily missions.
using System;
using System.Collections.Generic;
using System.Globalization;
using netprotocol;

/// <summary>
/// One player's account. Pids are numbers written as text, so a rank row can carry one as an int.
/// </summary>
public class ServerAccount
{
    /// <summary>
    /// What the client is told of the account at login.
    /// </summary>
    public readonly tUser User = new tUser { nickname = string.Empty, lv = 1 };

    /// <summary>
    /// Key of the current login, asked for again by Reconnect.
    /// </summary>
    public int SessionKconn;

    /// <summary>
    /// The TCP connection this account is logged in on, or null.
    /// </summary>
    public TcpPeer Peer;

    /// <summary>
    /// The room this account was last matched into (filling or playing).
    /// </summary>
    public Room MatchRoom;

    public readonly SortedDictionary<int, tRole> Roles = new SortedDictionary<int, tRole>();
    public readonly List<int> Skins = new List<int>();
    public readonly SortedDictionary<int, tMission> Missions = new SortedDictionary<int, tMission>();
    public DateTime MissionDay;
}

/// <summary>
/// All accounts, and the work done on them by login, missions, match results and the rank list.
/// </summary>
public class AccountBook
{
    private readonly Dictionary<string, ServerAccount> _byPid = new Dictionary<string, ServerAccount>();
    private readonly Random _random = new Random();
    private int _nextPid = 100001;

    public ServerAccount Find(string pid)
    {
        ServerAccount account;
        if (!string.IsNullOrEmpty(pid) && _byPid.TryGetValue(pid, out account))
        {
            return account;
        }
        return null;
    }

    /// <summary>
    /// The account of this pid, or a new one (with a new pid and no nickname) when the pid is empty
    /// or unknown.
    /// </summary>
    public ServerAccount FindOrCreate(string pid)
    {
        ServerAccount account = Find(pid);
        if (account != null)
        {
            return account;
        }

        account = new ServerAccount();
        account.User.pid = (_nextPid++).ToString(CultureInfo.InvariantCulture);
        account.User.short_id = account.User.pid;
        account.User.username = account.User.pid;
        account.User.money = GameData.StartMoney;
        foreach (int tid in GameData.HeroIds)
        {
            tRole role = new tRole();
            role.tid = tid;
            role.lv = 1;
            role.exp = 0;
            role.skin = GameData.FirstSkinOf(tid);
            account.Roles[tid] = role;
            account.Skins.Add(role.skin);
        }
        ResetMissionsIfNewDay(account);
        _byPid[account.User.pid] = account;
        return account;
    }

    /// <summary>
    /// Starts a login: a new session key, the login mission counted, and the whole account for the
    /// client.
    /// </summary>
    public LoginGateToC Login(ServerAccount account)
    {
        account.SessionKconn = _random.Next(1, int.MaxValue);
        AdvanceMission(account, GameData.LoginMission, 1);

        LoginGateToC reply = new LoginGateToC();
        reply.kconn = account.SessionKconn;
        reply.user = account.User;
        foreach (tRole role in account.Roles.Values)
        {
            reply.role.Add(role);
        }
        reply.skin.AddRange(account.Skins);
        reply.mission_daily = MissionDaily(account);
        return reply;
    }

    public tMissionDaily MissionDaily(ServerAccount account)
    {
        ResetMissionsIfNewDay(account);
        tMissionDaily daily = new tMissionDaily();
        foreach (tMission mission in account.Missions.Values)
        {
            daily.mission.Add(mission);
        }
        return daily;
    }

    /// <summary>
    /// Takes the progress the client reports (its running total). Progress never goes back, and a
    /// mission turns finished (status 1) when it reaches its condition.
    /// </summary>
    public void SetMissionProgress(ServerAccount account, int id, int progress)
    {
        ResetMissionsIfNewDay(account);
        tMission mission;
        if (!account.Missions.TryGetValue(id, out mission) || mission.status != 0)
        {
            return;
        }
        mission.progress = Math.Max(mission.progress, progress);
        MissionDef def = GameData.FindMission(id);
        if (mission.progress >= def.Condition)
        {
            mission.status = 1;
        }
    }

    public void AdvanceMission(ServerAccount account, int id, int delta)
    {
        ResetMissionsIfNewDay(account);
        tMission mission;
        if (account.Missions.TryGetValue(id, out mission))
        {
            SetMissionProgress(account, id, mission.progress + delta);
        }
    }

    /// <summary>
    /// Pays a finished mission's award once. Refused for an unknown type or mission, for one not
    /// finished (status 0) and for one already claimed (status 2).
    /// </summary>
    public bool ClaimAward(ServerAccount account, int id, string type)
    {
        ResetMissionsIfNewDay(account);
        if (type != "mission_daily")
        {
            return false;
        }
        tMission mission;
        if (!account.Missions.TryGetValue(id, out mission) || mission.status != 1)
        {
            return false;
        }
        mission.status = 2;
        account.User.money += GameData.FindMission(id).AwardMoney;
        return true;
    }

    /// <summary>
    /// Books a finished match. The money and experience the client claims are capped at what a
    /// match can pay; rank stars (rank_info) go up on a ranked win and down on a ranked loss.
    /// </summary>
    public MultiGame_FinishToC FinishMatch(ServerAccount account, MultiGame_FinishToS msg)
    {
        int moneyInc = Math.Clamp(msg.money_inc, 0, GameData.WinnerMoney + GameData.MvpMoney);
        int expInc = Math.Clamp(msg.exp_inc, 0, GameData.WinnerExp);

        account.User.money += moneyInc;
        account.User.exp += expInc;
        account.User.lv = 1 + account.User.exp / GameData.ExpPerLevel;
        account.User.total_match_count++;
        if (msg.is_win)
        {
            account.User.won_match_count++;
        }
        if (msg.battle_type == "rank")
        {
            account.User.rank_match_count++;
            if (msg.is_win)
            {
                account.User.won_rank_match_count++;
                account.User.rank_info++;
            }
            else
            {
                account.User.rank_info = Math.Max(0, account.User.rank_info - 1);
            }
        }
        AdvanceMission(account, GameData.PlayMission, 1);
        if (msg.is_win)
        {
            AdvanceMission(account, GameData.WinMission, 1);
        }

        MultiGame_FinishToC reply = new MultiGame_FinishToC();
        tRole role;
        if (account.Roles.TryGetValue(msg.tid, out role))
        {
            role.exp += expInc;
            role.lv = 1 + role.exp / GameData.ExpPerLevel;
            reply.role = role;
        }
        reply.money = account.User.money;
        reply.won_rank_match_count = account.User.won_rank_match_count;
        reply.won_match_count = account.User.won_match_count;
        reply.total_match_count = account.User.total_match_count;
        reply.rank_match_count = account.User.rank_match_count;
        reply.rank_info = account.User.rank_info;
        account.MatchRoom = null;
        return reply;
    }

    /// <summary>
    /// Accounts that have a nickname, most wins first, then fewer matches, then higher level.
    /// </summary>
    public GetRankListToC RankList(int count)
    {
        List<ServerAccount> ranked = new List<ServerAccount>();
        foreach (ServerAccount account in _byPid.Values)
        {
            if (!string.IsNullOrEmpty(account.User.nickname))
            {
                ranked.Add(account);
            }
        }
        ranked.Sort(delegate (ServerAccount a, ServerAccount b)
        {
            if (a.User.won_match_count != b.User.won_match_count)
            {
                return b.User.won_match_count.CompareTo(a.User.won_match_count);
            }
            if (a.User.total_match_count != b.User.total_match_count)
            {
                return a.User.total_match_count.CompareTo(b.User.total_match_count);
            }
            return b.User.exp.CompareTo(a.User.exp);
        });

        GetRankListToC reply = new GetRankListToC();
        for (int i = 0; i < ranked.Count && i < count; i++)
        {
            ServerAccount account = ranked[i];
            tRank rank = new tRank();
            rank.pid = int.Parse(account.User.pid, CultureInfo.InvariantCulture);
            rank.total_match_count = account.User.total_match_count;
            rank.won_match_count = account.User.won_match_count;
            rank.lv = account.User.lv;
            rank.exp = account.User.exp;
            rank.nickname = account.User.nickname;
            reply.rank_list.Add(rank);
        }
        return reply;
    }

    private void ResetMissionsIfNewDay(ServerAccount account)
    {
        if (account.MissionDay == DateTime.Today && account.Missions.Count > 0)
        {
            return;
        }
        account.MissionDay = DateTime.Today;
        account.Missions.Clear();
        foreach (MissionDef def in GameData.DailyMissions)
        {
            tMission mission = new tMission();
            mission.id = def.Id;
            mission.status = 0;
            mission.progress = 0;
            account.Missions[def.Id] = mission;
        }
    }
}
