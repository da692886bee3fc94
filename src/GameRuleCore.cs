/*
 * Keeps each camp's score and captured points and runs the capture rules, called once per logic
 * frame from GameCore.Step. UpdateLogic first checks for a score or time win unless a map way
 * animation is running. It then advances or ends the running captures, and finally records which
 * enemy point each player stands near. OnClickOccupy starts a capture from that record. The
 * capture lives in _occupyPlayerDic until it succeeds or loses all its players, and on success it
 * moves the point between camps and relinks map ways. Respawn positions and speed scales are also
 * derived here.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A camp's score and captured points; Rest zeroes both and is called by GameRuleCore.Init.
/// </summary>
public class GameCampInfo
{
    public int Score;
    public List<OccupyPoint> OccupyLst = new List<OccupyPoint>();

    public void Rest()
    {
        Score = 0;
        OccupyLst.Clear();
    }
}

public class GameRuleCore : SingletonUnity<GameRuleCore>
{
    /// <summary>
    /// Static settings written by SetFPSAndSpeed and only read back by the getters; Init does not
    /// reset them.
    /// </summary>
    private static int UI_FPS;
    private static float UI_Role_Speed;
    private static int UI_JoyStick;

    /// <summary>
    /// Keyed by (int)EGameCamp, and Awake creates entries only for A and B, so these are the only
    /// camps that can be looked up.
    /// </summary>
    private Dictionary<int, GameCampInfo> _gameCampInfoDic = new Dictionary<int, GameCampInfo>();
    /// <summary>
    /// Rebuilt at the end of each UpdateLogic, mapping a player to the enemy point they stand near;
    /// OnClickOccupy reads the latest build.
    /// </summary>
    private Dictionary<GamePlayer, OccupyPoint> _playerOccupyInfo = new Dictionary<GamePlayer, OccupyPoint>();
    public Dictionary<int, GameCampInfo> GameCampInfoDic { get { return _gameCampInfoDic; } }
    
    [Header("A阵营出生点")]
    public Transform CampASpawnPoint;
    [Header("B阵营出生点")]
    public Transform CampBSpawnPoint;
    [Header("战场时间 : 秒")]
    public float GameTime;
    [Header("率先达到多少积分游戏结束")]
    public int CheckScore;
    [Header("据点列表")]
    public OccupyPoint[] OccupyLst;
    //--------------
    private EGameCamp _winner = EGameCamp.None;
    public EGameCamp Winner { get { return _winner; } }

    /// <summary>
    /// Running captures: each point maps to its capturers, and the first listed player's camp is
    /// the capturing camp. An entry is removed after success or once it has no players.
    /// </summary>
    private Dictionary<OccupyPoint, List<GamePlayer>> _occupyPlayerDic = new Dictionary<OccupyPoint, List<GamePlayer>>();
    /// <summary>
    /// These two scratch lists collect the points to drop, because _occupyPlayerDic cannot change
    /// while HandleOccupyPlayer enumerates it.
    /// </summary>
    private List<OccupyPoint> occupySuccessLst = new List<OccupyPoint>();
    private List<OccupyPoint> occupyFailedLst = new List<OccupyPoint>();

    /// <summary>
    /// The last point the master stood near; it stays set after the master leaves, and Init does
    /// not clear it.
    /// </summary>
    static OccupyPoint _curMasterFocusPoint;

    public static void SetFPSAndSpeed(int fps, float speed, int joy)
    {
        Debug.Log("SetFPSAndSpeed" + fps + ":" + speed);
        UI_FPS = fps;
        UI_Role_Speed = speed;
        UI_JoyStick = joy;
    }

    public int GetSettingFps()
    {
        return UI_FPS;
    }

    public float GetSettingSpeed()
    {
        return UI_Role_Speed;
    }

    public float GetStickGranularity()
    {
        return UI_JoyStick;
    }

    /// <summary>
    /// Every camp other than A, None included, maps to A.
    /// </summary>
    public static EGameCamp GetHostile(EGameCamp camp)
    {
        if( camp == EGameCamp.A )
        {
            return EGameCamp.B;
        }
        return EGameCamp.A;
    }

    /// <summary>
    /// Creates the A and B camp entries that every score and point lookup relies on.
    /// </summary>
    void Awake()
    {
        _gameCampInfoDic.Clear();
        _gameCampInfoDic.Add((int)EGameCamp.A, new GameCampInfo());
        _gameCampInfoDic.Add((int)EGameCamp.B, new GameCampInfo());

        _occupyPlayerDic.Clear();
    }

    public void Init()
    {
        foreach(var info in _gameCampInfoDic)
        {
            info.Value.Rest();
        }
        _winner = EGameCamp.None;
    }

    /// <summary>
    /// Once either camp reaches CheckScore, the higher score wins and a tie goes to A: with
    /// CheckScore 10 and both at 10, A wins.
    /// </summary>
    public EGameCamp JudgeScore()
    {
        if (_gameCampInfoDic[(int)EGameCamp.A].Score >= CheckScore || _gameCampInfoDic[(int)EGameCamp.B].Score >= CheckScore)
        {
            return _gameCampInfoDic[(int)EGameCamp.A].Score >= _gameCampInfoDic[(int)EGameCamp.B].Score ? EGameCamp.A : EGameCamp.B;
        }

        return EGameCamp.None;
    }

    /// <summary>
    /// Once the tick reaches GameTime the higher score wins, with a tie going to A.
    /// </summary>
    public EGameCamp JudgeTime()
    {
        if (FrameTime.Tick >= FrameTime.ToTick(GameTime))
        {
            return _gameCampInfoDic[(int)EGameCamp.A].Score >= _gameCampInfoDic[(int)EGameCamp.B].Score ? EGameCamp.A : EGameCamp.B;
        }

        return EGameCamp.None;
    }
    
    public void UpdateLogic()
    {
        // Win checks wait while a map way animation runs; captures still progress.
        if( !MapCore.Instance.SomeWayHasAnimProcess() )
        {
            _winner = JudgeScore();
            if( _winner != EGameCamp.None )
            {
                // win ends the game through GameCore.OnFinishGame, and the return skips the rest
                // of this frame's capture logic.
                win();
                return;
            }

            _winner = JudgeTime();
            if (_winner != EGameCamp.None)
            {
                win();
                return;
            }
        }
       

        // Captures advance before the proximity map is rebuilt, so a click is judged against the
        // previous frame's positions.
        HandleOccupyPlayer(FrameTime.Tick);

        _playerOccupyInfo.Clear();
        bool isMasterFocus = false; //主机角色本帧是否占领据点
        List<GamePlayer> playerLst = EntityManager.Instance.Find<GamePlayer>();

        for( int i = 0 ; i < playerLst.Count; ++i )
        {
            GamePlayer player = playerLst[i];
            for( int j = 0 ; j < OccupyLst.Length ; ++j )
            {
                OccupyPoint point = OccupyLst[j];
                // The check uses a fixed radius of 2. A player within reach of two enemy points
                // takes the first of them in OccupyLst.
                if( point.GameCamp != player.Camp && player.isCollision( ( Vector2 )point.Position , 2f ) )
                {
                    if (player == GameCore.Instance.Master)
                    {
                        _curMasterFocusPoint = point;
                        isMasterFocus = true;
                    }
                    _playerOccupyInfo.Add(player, point);
                    break;
                }
            }
        }

        if( _curMasterFocusPoint != null )
        {
            // Enquire is called every frame for the last focused point, with true only when the
            // master is near it this frame.
            _curMasterFocusPoint.Enquire( isMasterFocus );
        }
    }

    public void UpdateRender()
    {
    }

    private void win()
    {
        Debug.LogFormat("{0}阵营获胜！" , _winner );
        GameCore.Instance.OnFinishGame();
        RoomCore.Instance.OnFinishGame();
    }

    #region 据点功能

    /// <summary>
    /// Main points first drop capturers who are sheep, stunned, dead or outside BoundRadius. A main
    /// point left with no players ends and is queued for removal with all its sub points. Any
    /// remaining entry either completes, once its tick counter reaches the required ticks, or
    /// advances with its player count.
    /// </summary>
    private void HandleOccupyPlayer(int tick)
    {
        occupySuccessLst.Clear();
        occupyFailedLst.Clear();

        var itr = _occupyPlayerDic.GetEnumerator();
        UIGame uiGame = (UIGame)SingletonUnity<UIManager>.Instance.GetUI(EUIType.UIGame);
        while (itr.MoveNext())
        {
            List<GamePlayer> playerLst = itr.Current.Value;
            OccupyPoint point = itr.Current.Key;

            if( point.Type == OccupyPoint.PointType.MainPoint )
            {
                // Walking backwards keeps indices valid while players are removed.
                for (int i = playerLst.Count - 1; i >= 0; --i)
                {
                    GamePlayer player = playerLst[i];
                    if (player == null)
                    {
                        playerLst.Remove(player);
                        continue;
                    }
                        
                    if (player.CheckStatus(EEntityStatus.ChangeToSheep) || player.CheckStatus(EEntityStatus.Stun) || player.CheckStatus(EEntityStatus.Dead) ||
                        !player.isCollision((Vector2)point.Position, point.BoundRadius))
                    {
                        player.RemoveStatus(EEntityStatus.Stand);
                        player.OnEndOccupyPoint();
                        playerLst.Remove(player);
                    }
                }

                if (playerLst.Count == 0)
                {
                    point.EndOccupying();
                    occupyFailedLst.Add(point);
                    if (point.Type == OccupyPoint.PointType.MainPoint)
                    {
                        for (int k = 0; k < point.SubPointLst.Count; ++k)
                        {
                            occupyFailedLst.Add(point.SubPointLst[k]);
                        }
                    }
                    continue;
                }
            }

            // Success: players lose Stand, a possible drop item is pushed along the first player's
            // facing, and the point changes hands.
            if( point.OccupyCurTick >= point.OccupyElapsedTick ) //据点争夺计时器达到时长，据点归属玩家所属阵营
            {
                point.EndOccupying();

                for (int i = 0; i < playerLst.Count; ++i)
                {
                    GamePlayer player = playerLst[i];
                    player.RemoveStatus(EEntityStatus.Stand);
                }

                occupySuccessLst.Add(point);
                Item item = point.DropItem();
                if( item != null )
                {
                    GameCore.Instance.AddItem( item, (Vector2)point.Position, playerLst[0].Facing );
                }

                // The entry is still present, so the query still gives the capturing camp. If B
                // captures, the point leaves A's list, is set as occupied, and its players are
                // notified before it joins B's list.
                giveBackOccupyPoint(point, GetHostile(queryPointOccupyingCamp(point)));
                point.Occupyed(queryPointOccupyingCamp(point));

                for( int playerIndex = 0 ; playerIndex < playerLst.Count ; ++playerIndex )
                {
                    playerLst[playerIndex].OnOccupySucceed();
                    playerLst[playerIndex].OnEndOccupyPoint();
                }

                catchOccupyPoint(point, queryPointOccupyingCamp(point));

                if( !point.isSubPoint() )//不是分支路口, 刷新UI上的战报信息
                {
                    // The report names the first listed player.
                    uiGame.UpdateOccupyInfo(playerLst[0].Camp, playerLst[0].PlayerInfo.nickname, point.OccupyName, point.CurLevel);
                }

                // DisLinkWays unlinks at once and runs the callback before cancelOccupyPoint
                // returns, so itr and the dictionary entry for point are still this capture's.
                cancelOccupyPoint(point, (OccupyPoint op) => {
                    //根节点势力可能会恢复，所以水晶的势力状态要到
                    //断开所有连在一起的箭头后，重新计算
                    OccupyPoint[] wayArr = MapCore.Instance.LinkWays(op, queryPointOccupyingCamp(op), null);

                    // When the master is among the capturers, the camera is asked to zoom if any
                    // newly linked way point lies more than 4 units from the captured point, and
                    // the capture sound plays.
                    bool isShake = false;
                    if (itr.Current.Value.Contains(GameCore.Instance.Master))
                    {
                        for (int i = 0; i < wayArr.Length; ++i)
                        {
                            float dis = Vector2.Distance(point.Coordinate(), wayArr[i].Coordinate());
                            if (dis > 4)
                            {
                                isShake = true;
                                break;
                            }
                        }

                        if(isShake)
                            Messenger.Invoke("ChangeZoom");

                        SoundManager.Instance.PlaySound("occupysuccess", point.transform.position);
                    }

                    // Taking a point that links no ways advances the guide to occupying. Otherwise
                    // the guide gets its win step and then ends.
                    if (wayArr.Length == 0)
                    {
                        if (SingletonUnity<GameGuideCore>.Instance.IsActiveGuideProcess(GameGuideCore.eGameGuideProcess.OccupyGuide))
                        {
                            Messenger<GameGuideCore.eGameGuideProcess>.Invoke("gameGuide", GameGuideCore.eGameGuideProcess.OccupyGuide);
                        }
                    }
                    else
                    {
                        if (SingletonUnity<GameGuideCore>.Instance.IsActiveGuideProcess(GameGuideCore.eGameGuideProcess.WinGuide))
                        {
                            Messenger<GameGuideCore.eGameGuideProcess>.Invoke("gameGuide", GameGuideCore.eGameGuideProcess.WinGuide);
                        }
                        //如占下最后一个点
                        SingletonUnity<GameGuideCore>.Instance.EndGuide();
                    }
                });
            }
            else
            {
                // Progress is reported with the capturing camp and the number of players on the
                // point.
                point.Occupying(queryPointOccupyingCamp(point), playerLst.Count);
            }
        }

        // Removal happens only after enumeration finishes.
        for (int occIdx = 0; occIdx < occupySuccessLst.Count; ++occIdx)
        {
            _occupyPlayerDic.Remove(occupySuccessLst[occIdx]);
        }

        for (int failIdx = 0; failIdx < occupyFailedLst.Count; ++failIdx)
        {
            _occupyPlayerDic.Remove(occupyFailedLst[failIdx]);
        }
    }
    
    /// <summary>
    /// For a point with no camp the callback runs at once. Otherwise, ways owned by the hostile of
    /// the capturing camp are unlinked first, and the callback runs on completion.
    /// </summary>
    private void cancelOccupyPoint(OccupyPoint point , Action<OccupyPoint> callback = null )
    {
        if( point.GameCamp == EGameCamp.None )
        {
            if (callback != null)
            {
                callback(point);
            }

            return;
        }

        point.DisLinkWays( GetHostile( queryPointOccupyingCamp(point) ) , null , ()=>
        {
            if( callback != null )
            {
                callback(point);
            }
        });
    }
    
    private void catchOccupyPoint(OccupyPoint point, EGameCamp camp)
    {
        // Together with giveBackOccupyPoint, this moves a point between camps' lists; both throw
        // for a camp without an entry.
        _gameCampInfoDic[(int)camp].OccupyLst.Add(point);
    }

    private void giveBackOccupyPoint(OccupyPoint point, EGameCamp camp)
    {
        _gameCampInfoDic[(int)camp].OccupyLst.Remove(point);
    }
    
    /// <summary>
    /// The first capturer starts the point's occupying and creates its list; later capturers are
    /// appended.
    /// </summary>
    private void listenOccupyPlayer( OccupyPoint point , GamePlayer player )
    {
        if( !_occupyPlayerDic.ContainsKey( point ) )
        {
            point.StartOccupying();
            _occupyPlayerDic.Add( point , new List<GamePlayer>() );
        }
        _occupyPlayerDic[ point ].Add( player );
    }

    //查询正在占领此据点的阵营
    private EGameCamp queryPointOccupyingCamp(OccupyPoint point)
    {
        // A point with no running capture reports None.
        if (!_occupyPlayerDic.ContainsKey(point))
        {
            return EGameCamp.None;
        }
        return _occupyPlayerDic[point][0].Camp;
    }
    #endregion

    #region 供其他逻辑使用的函数
    //玩家是否点击据点
    public bool OnClickOccupy(GamePlayer player)
    {
        if (!_playerOccupyInfo.ContainsKey(player))
        {
            return false;
        }

        OccupyPoint point = _playerOccupyInfo[player];

        if (point.Type == OccupyPoint.PointType.SubPoint)
        {
            //分支据点不让征服
            return false;
        }

        //自己占领的，不用征服
        if (point.CurStatus == OccupyPoint.Status.Occupyed && point.GameCamp == player.Camp)
        {
            return false;
        }

        if (point.CurStatus == OccupyPoint.Status.Occupying)
        {
            //别人征服的，不可以重复征服
            if (queryPointOccupyingCamp(point) != player.Camp || _occupyPlayerDic[point].Contains(player))
            {
                return false;
            }
        }

        listenOccupyPlayer(point, player);

        for (int i = 0; i < point.SubPointLst.Count; ++i)
        {
            listenOccupyPlayer(point.SubPointLst[i], player);
        }
        
        return true;
    }
    
    //确定重生坐标
    public Vector2 EnsureRebirthPlace(EGameCamp camp)
    {
        // With no points, or with every point still being captured, the camp respawns at its base.
        List<OccupyPoint> campOccupyLst = _gameCampInfoDic[(int)camp].OccupyLst;
        if( campOccupyLst.Count > 0 )
        {
            int occupingCount = 0;
            foreach(OccupyPoint point in campOccupyLst)
            {
                if(point.CurStatus == OccupyPoint.Status.Occupying)
                {
                    occupingCount++;
                }
            }
            //如果没有完成占领的,就返回基地点
            if(occupingCount == campOccupyLst.Count)
            {
                return MapCore.Instance.GetSpawnPos(camp).Position;
            }

            //一百帧内选取一个合法的坐标
            int frame = FrameTime.Tick;
            // The pick depends only on the tick and the list: with 3 points at tick 7, the indices
            // tried are 107%3=2, 106%3=1, 105%3=0 and so on, so every point is tried within the
            // first 3 passes before falling back to the base.
            for( int i = 100 ; i > 0 ; --i )
            {
                OccupyPoint point = campOccupyLst[(frame + i) % campOccupyLst.Count];
                if( point.CurStatus == OccupyPoint.Status.Occupyed )
                {
                    return point.Position;
                }
            }
        }
        
        return MapCore.Instance.GetSpawnPos(camp).Position;
    }

    //确定角色速度比
    public float EnsureSpeedScale(EGameCamp camp, Vector2 position)
    {
        // Off the grid the scale is 0. On the camp's own grid it is 1.3, on the other camp's grid
        // 0.7, and on None or AB grids 1.0.
        float retScale = 0;
        MapGrid grid = MapCore.Instance.GetMapGrid(position);
        if( grid == null ) return retScale;
        if( grid.GameCamp == camp )
        {
            retScale = 1.3f;
        }
        else if(grid.GameCamp != EGameCamp.None && grid.GameCamp != EGameCamp.AB)
        {
            retScale = 0.7f;
        }
        else
        {
            retScale = 1.0f;
        }

        return retScale;
    }

    /// <summary>
    /// Scores are not bounded here; a score reaching CheckScore is picked up by the next
    /// UpdateLogic.
    /// </summary>
    public void AddScore(EGameCamp camp)
    {
        ++_gameCampInfoDic[((int)camp)].Score;
    }

    public void SubtractScore(EGameCamp camp)
    {
        --_gameCampInfoDic[((int)camp)].Score;
    }

    /// <summary>
    /// Empties both dictionaries, including the A and B entries that Awake created.
    /// </summary>
    public void Release()
    {
        _gameCampInfoDic.Clear();
        _occupyPlayerDic.Clear();
    }

    #endregion
}
