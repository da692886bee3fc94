/*
 * Runs a match from setup to teardown. OnPrepareGame sets up FrameTime and builds both camps'
 * players, the item spawners and the input, camera, rule and map singletons; OnStartGame then
 * turns the game on. After that, each Unity Update drains the frames RoomCore hands back and steps
 * each one in a fixed order: human seat input, entity update, physics, collision checks, map
 * logic, rule logic, then marked-instance handling. Rendering follows. _gameStart gates both logic
 * and render, and OnFinishGame clears it, which also halts any remaining frames of the current
 * batch.
 */
using UnityEngine;
using System.Collections.Generic;
using PhyicsEngine;

public class GameCore : SingletonUnity<GameCore>
{
    /// <summary>
    /// Each stepped frame is bracketed by BeginFrame/EndFrame in updateLogic, and the log is passed
    /// to EntityManager.OnUpdate; OnFinishGame closes it.
    /// </summary>
    private GameLog _log = new GameLog();
    /// <summary>
    /// Set only in OnStartGame and cleared in OnPrepareGame and OnFinishGame; while false,
    /// updateLogic and updateRender return at once.
    /// </summary>
    private bool _gameStart = false;
    /// <summary>
    /// Becomes true once per match, in onFightStart, when the tick first reaches the prelude
    /// length.
    /// </summary>
    private bool _fightStart = false;
    /// <summary>
    /// Holds only human players, keyed by seat index; Step feeds frame input only to these, so bots
    /// get none from here.
    /// </summary>
    private Dictionary<int, GamePlayer> _playerDic = new Dictionary<int, GamePlayer>();
    /// <summary>
    /// The most recently added player whose PlayerInfo has isMaster; cleared by Release.
    /// </summary>
    private GamePlayer _master = null;
    /// <summary>
    /// Prelude length in seconds, turned into ticks with FrameTime.ToTick in updateLogic and
    /// RestrainPlayersFromHome.
    /// </summary>
    [SerializeField]
    private float _preludeDuration;
    //战斗序幕 , 等待这个时间过后才开始战斗
    public int PreludeDuration { get { return (int)_preludeDuration - FrameTime.Seconds; } }
    public bool GameStart { get { return _gameStart; } }
    public bool FightStart { get { return _fightStart; } }
    public GameLog Log { get { return _log; } }
    public GamePlayer Master { get { return _master; } }
    /// <summary>
    /// createItemSpawners builds one ItemSpawner per entry.
    /// </summary>
    [SerializeField]
    private List<ItemSpawnerConfig> _itemSpawnerConfigList;
    //创建阵营角色
    private void createCamp( EGameCamp camp , List<PlayerInfo> playerInfoList , Vector3 spawnPoint )
    {
        // Every player of the camp is added at the same spawn point.
        foreach( PlayerInfo info in playerInfoList )
        {
            AddPlayer( camp , info , spawnPoint );
        }
    }

    //道具产生器
    private void createItemSpawners()
    {
        // Each spawner gets OnCreated before it is registered with EntityManager;
        // CheckItemCollision later finds it by an item's RelationId.
        foreach( ItemSpawnerConfig config in _itemSpawnerConfigList )
        {
            var spawner = ItemSpawner.Create( config );
            spawner.OnCreated();
            EntityManager.Instance.Add<ItemSpawner>( spawner );
        }
    }

    /// <summary>
    /// FrameTime is set up before any entity is created, and the camps and spawners are built
    /// before the rule and map singletons are initialised. GameRuleCore.Init resets scores and the
    /// winner for the new match.
    /// </summary>
    public void OnPrepareGame()
    {
        _gameStart = false;
        _fightStart = false;
        // Tick helpers such as FrameTime.NextTick, used by AddBullet and AddItem, depend on this
        // setup.
        FrameTime.Init( RoomCore.Instance.FPS, Application.targetFrameRate );
        Entity.ZeroInstanceID();
        createCamp( EGameCamp.A, RoomCore.Instance.AGrp, SingletonUnity<GameRuleCore>.Instance.CampASpawnPoint.position );
        createCamp( EGameCamp.B, RoomCore.Instance.BGrp, SingletonUnity<GameRuleCore>.Instance.CampBSpawnPoint.position );
        createItemSpawners();
        InputCore.Instance.Init();
        SingletonUnity<CameraCore>.Instance.Init( null );
        SingletonUnity<GameRuleCore>.Instance.Init();
        SingletonUnity<MapCore>.Instance.Init();
    }

    /// <summary>
    /// Does nothing once the game is running or when shouldStart is false, so repeated calls are
    /// harmless.
    /// </summary>
    public void OnStartGame( bool shouldStart )
    {
        if( !_gameStart )
        {
            if( shouldStart )
            {
                _gameStart = true;
                //先显示，让相应脚本开始监听GameIsReady事件
                SingletonUnity<UIManager>.Instance.Show(EUIType.UIGame);

                // The UI is fetched after Show, and GameGuideCore.Init, which reads the same UI,
                // runs before the mini map and the "gameIsStart" message.
                UIGame uiGame = (UIGame)SingletonUnity<UIManager>.Instance.GetUI(EUIType.UIGame);
                SingletonUnity<GameGuideCore>.Instance.Init();
                uiGame.MipMap.Init();
                Messenger.Invoke("gameIsStart");
            }
        }
    }

    /// <summary>
    /// Called from GameRuleCore.win, which runs inside Step. Clearing _gameStart first makes the
    /// frame loop in updateLogic stop after the current frame. Finish is broadcast, and
    /// HandleMarkedInstances then processes marked entities at once rather than waiting for a next
    /// Step.
    /// </summary>
    public void OnFinishGame()
    {
        _gameStart = false;
        _log.Close();
        EntityManager.Instance.BroadcastAll( EEntityEvent.Finish );
        EntityManager.Instance.HandleMarkedInstances();
        SingletonUnity<HUDCore>.Instance.CleanHUD();
        SingletonUnity<UIManager>.Instance.Close(EUIType.UIGame);
        SingletonUnity<PromptCore>.Instance.CloseSceneTip();
        Messenger.Invoke("gameIsEnd");
    }

    /// <summary>
    /// A null info.character makes a GamePlayer and anything else a GameBot. The player is
    /// registered, then given camp, info and relation, and OnCreated runs last with all of these
    /// already set.
    /// </summary>
    public GamePlayer AddPlayer( EGameCamp camp , PlayerInfo info , Vector3 spawnPoint )
    {
        bool isMaster = info.isMaster;
        GamePlayer player = info.character == null ? GamePlayer.Create() : GameBot.Create();
        EntityManager.Instance.Add<GamePlayer>( player );
        player.Camp = camp;
        player.PlayerInfo = info;
        player.RelationId = player.ID; //角色和角色之间的关联 , 玩家自己的关联ID即是自己
        player.OnCreated(spawnPoint);

        if( isMaster )
        {
            _master = player;
        }

        if( info.isHuman )
        {
            // Only humans are keyed by info.index, their seat, and a duplicate index throws.
            _playerDic.Add( info.index , player );
        }
        return player;
    }

    /// <summary>
    /// The item becomes takeable again with a TakenExpire 0.7 s ahead. It is pushed by impactDir
    /// scaled by 4, so a facing of (1,0) gives an impact of (4,0).
    /// </summary>
    public void AddItem( Item item , Vector2 position , Vector2 impactDir )
    {
        EntityManager.Instance.Add<Item>( item );
        item.isTaken = false;
        item.TakenExpire = FrameTime.NextTick( 0.7f );
        item.SetVisible( true );
        item.SetPosition( position );
        item.Component<Locomotor>().Impact( impactDir * 4.0f , true );
        ParticleManager.Instance.PlaySpineFx( "fx_item_birth" , "fuhua" , 0.7f , Vector2.zero , item.Trans );
    }

    /// <summary>
    /// The bullet takes its owner's camp and RelationId. Its Timeout is FlyTime ahead, and
    /// CheckBulletCollision destroys it on the first tick past that.
    /// </summary>
    public Bullet AddBullet( string id , Entity master )
    {
        Bullet bullet = Bullet.Create( id );
        EntityManager.Instance.Add<Bullet>( bullet );
        bullet.Camp = master.Camp;
        bullet.RelationId = master.RelationId;
        bullet.Timeout = FrameTime.NextTick( bullet.FlyTime );
        bullet.OnCreated( master.Position );
        return bullet;
    }

    /// <summary>
    /// Empties all entities, the seat table and the master; it does not reset _gameStart or
    /// _fightStart.
    /// </summary>
    public void Release()
    {
        EntityManager.Instance.Release();
        _playerDic.Clear();
        _master = null;
    }

    /// <summary>
    /// Logic runs before render, so rendering shows the state after every frame drained in this
    /// Update.
    /// </summary>
    void Update()
    {
        updateLogic();
        updateRender();
    }

    #region 逻辑帧更新

    private void updateLogic()
    {
        if( !_gameStart ) return; //倒计时期间停止游戏

        // The check runs before this Update's frames are stepped, so the fight starts on the first
        // Update after the tick has reached the prelude.
        if( !_fightStart && FrameTime.Tick >= FrameTime.ToTick( _preludeDuration ) )
        {
            onFightStart();
        }

        RoomCore.Instance.Update(); //消息服务器更新
        List<LocalFrame> frameLst = RoomCore.Instance.NextFrame();

        // Several frames may arrive in one Update when behind; each is stepped in order and
        // recycled after Step, so it must not be kept. None is stepped once a win ends the game.
        for( int i = 0; i < frameLst.Count && _gameStart; ++i )
        {
            LocalFrameImpl frame = (LocalFrameImpl)frameLst[i];
            _log.BeginFrame( frame.frameSn );
            Step( frame );
            LocalFrameImpl.Recycle( frame );
            _log.EndFrame();
        }
    }

    private void onFightStart()
    {
        Debug.Log( "fight start!" );
        _fightStart = true;
        SingletonUnity<GameGuideCore>.Instance.Start();
    }

    private void Step( LocalFrameImpl frame )
    {
        // The tick advances first, so every check in this frame sees the new tick.
        FrameTime.Step();

        foreach( KeyValuePair<int, GamePlayer> seat in _playerDic )
        {
            // frameInputs is by seat, and AddPlayer keys each human by its seat.
            ApplyPlayerInput( seat.Value , frame.frameInputs[seat.Key] );
        }

        // Physics advances one fixed frame of 1/FPS seconds (FPS 20 gives 0.05 s), whatever
        // Unity's own delta time is.
        EntityManager.Instance.OnUpdate(_log);
        PhysicsWorld.Instance.Space.Step( 1 / (float)RoomCore.Instance.FPS );

        // Collisions are checked after movement and physics. HandleMarkedInstances runs last, so
        // entities marked during the checks stay listed until every check is done.
        RestrainPlayersFromHome();
        CheckBulletCollision();
        CheckPlayerCollision();
        CheckItemCollision();
        SingletonUnity<MapCore>.Instance.UpdateLogic();
        SingletonUnity<GameRuleCore>.Instance.UpdateLogic();
        EntityManager.Instance.HandleMarkedInstances();
    }

    //是否限制玩家离开出生点
    private void RestrainPlayersFromHome()
    {
        // During the prelude every player is restrained each frame with an argument of 2.
        if( FrameTime.Tick < FrameTime.ToTick( _preludeDuration ) )
        {
            List<GamePlayer> playerLst = EntityManager.Instance.Find<GamePlayer>();
            for( int i = 0; i < playerLst.Count; ++i )
            {
                playerLst[i].RestrainFromHome( 2 );
            }
        }
    }

    /// <summary>
    /// Uncontrollable players ignore input entirely. NoMove blocks only the move itself, so a
    /// nonzero direction still advances the move guide. Item slots, point making and both skills
    /// have their own status gates, and attack and super can both fire in the same frame.
    /// </summary>
    private void ApplyPlayerInput( GamePlayer player , int inputBits )
    {
        if( !player.isControllable() ) return;
        InputCore.UnpackedInput input = InputCore.Instance.Unpack( inputBits );

        if( !player.CheckStatus( EEntityStatus.NoMove ) )
        {
            player.MoveTowards( input.direction );
        }

        if( input.direction.magnitude > 0 )
        {
            // Sent only while MoveGuide is still ahead of the current guide step, so the guide
            // advances once.
            if( SingletonUnity<GameGuideCore>.Instance.IsActiveGuideProcess( GameGuideCore.eGameGuideProcess.MoveGuide ) )
            {
                Messenger<GameGuideCore.eGameGuideProcess>.Invoke("gameGuide" , GameGuideCore.eGameGuideProcess.MoveGuide );
            }
        }
        
        if( !player.CheckStatus( EEntityStatus.NoItem ) )
        {
            if( input.isAbilityPressed( EInputAbiltySite.Site1 ) )
            {
                player.UseItemAt( Inventory.ESlot.s1 );
            }

            if( input.isAbilityPressed( EInputAbiltySite.Site2 ) )
            {
                player.UseItemAt( Inventory.ESlot.s2 );
            }
        }

        if( !player.CheckStatus( EEntityStatus.ChangeToSheep ) )
        {
            player.MakeMyPoint();
        }

        if( !player.CheckStatus( EEntityStatus.NoSuperSkill ) && input.isAbilityPressed( EInputAbiltySite.Attack ) )
        {
            player.UseSkill( ESkillType.Fixed );
        }

        if( !player.CheckStatus( EEntityStatus.NoSuperSkill ) && input.isAbilityPressed( EInputAbiltySite.Super ) )
        {
            // The pre-super effect is scaled 4x before the skill fires.
            Transform trans = ParticleManager.Instance.PlaySpriteFx( "fx_skill_pre_super" , 2 , player.Trans.position ).transform;
            trans.localScale = new Vector3(4,4,4);
            player.UseSkill( ESkillType.Super );
        }
    }

    /// <summary>
    /// Each pair is visited in both orders. A stunned or untouchable player is skipped as A but can
    /// still be touched as B. For hostile pairs, B is touched whenever it is touchable, but A is
    /// touched only if B is not stunned. For friends, A is told of a rescue only when B reports
    /// Rescured.
    /// </summary>
    private void CheckPlayerCollision()
    {
        List<GamePlayer> playerLst = EntityManager.Instance.Find<GamePlayer>();
        for( int i = 0; i < playerLst.Count; ++i )
        {
            GamePlayer playerA = playerLst[i];
            if( !playerA.isTouchable() || playerA.CheckStatus( EEntityStatus.Stun ) ) continue; //A的自身状态检查

            for( int j = 0; j < playerLst.Count; ++j )
            {
                GamePlayer playerB = playerLst[j];
                if( playerA == playerB || !playerA.isCollision( playerB ) ) continue;
                if( playerA.isHostile( playerB ) )
                {
                    if( playerB.isTouchable() ) //A和B双方的自身状态检查
                    {
                        if( !playerB.CheckStatus( EEntityStatus.Stun ) )
                        {
                            playerA.OnTouchedByHostile( playerB );
                        }
                        playerB.OnTouchedByHostile( playerA );
                    }
                }
                else //A和B是朋友
                {
                    ETouchResult result = playerB.OnTouchedByFriend( playerA );
                    if( result == ETouchResult.Rescured )
                    {
                        playerA.OnRescuredFriend();
                    }
                }
            }
        }
    }

    //检测动态道具拾取
    private void CheckItemCollision()
    {
        // Each item goes to the first player in list order whose TakeItem accepts it. It is then
        // hidden and marked, its spawner (if RelationId is nonzero) is told to schedule the next
        // spawn, and RelationId is zeroed before the player loop breaks.
        List<Item> itemLst = EntityManager.Instance.Find<Item>();
        List<GamePlayer> playerLst = EntityManager.Instance.Find<GamePlayer>();
        for( int i = 0; i < itemLst.Count; ++i )
        {
            Item item = itemLst[i];
            for( int j = 0; j < playerLst.Count; ++j )
            {
                GamePlayer player = playerLst[j];
                if( item.CanBeTaken() && item.isCollision( player ) && player.TakeItem( item ) )
                {
                    item.isTaken = true;
                    item.SetVisible( false );
                    if( item.RelationId != 0 )
                    {
                        EntityManager.Instance.FindOne<ItemSpawner>( item.RelationId ).SetNextSpawning();
                        item.RelationId = 0;
                    }
                    EntityManager.Instance.Mark( item , false );
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Expired bullets are marked before any test. A bullet keeps testing further players while
    /// OnHit returns 0 and is marked at the first nonzero result.
    /// </summary>
    private void CheckBulletCollision()
    {
        List<Bullet> bulletLst = EntityManager.Instance.Find<Bullet>();
        List<GamePlayer> playerLst = EntityManager.Instance.Find<GamePlayer>();
        for( int i = 0; i < bulletLst.Count; ++i )
        {
            Bullet bullet = bulletLst[i];
            if( FrameTime.Tick > bullet.Timeout )
            {
                bullet.MarkDestroy();
                continue;
            }
            for( int j = 0; j < playerLst.Count; ++j )
            {
                GamePlayer player = playerLst[j];
                if( !player.isTouchable() ) continue;

                if( bullet.isCollision( player ) )
                {
                    if( bullet.OnHit( player ) != 0 )
                    {
                        bullet.MarkDestroy();
                        break;
                    }
                }
            }
        }
    }

    #endregion

    #region 视图更新

    /// <summary>
    /// Rendering stops with the game, like updateLogic.
    /// </summary>
    private void updateRender()
    {
        if( !_gameStart ) return;
        EntityManager.Instance.OnRender();
        SingletonUnity<GameRuleCore>.Instance.UpdateRender();
        SingletonUnity<MapCore>.Instance.UpdateRender();
    }

    #endregion
}
