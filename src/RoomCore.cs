/*
 * Runs one networked match room on lockstep frames. StartRoom takes the matchmaking result, binds
 * the frame input channel, seeds the shared random generator with the room connection id and sorts
 * players into two camps. OnPrepareGame then repeats a handshake until OnStartGame is called. From
 * then on, each Update uploads packed input at the room frame rate and requests frame ranges the
 * buffer reports lost, while NextFrame hands buffered frames to the game. ExitRoom clears the
 * camps and closes the channels.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using AI;

public class PlayerInfo
{
    public int index; // 当前位置, 因为Bot离开或进入会发生变化
	public string pid;
	public string nickname;
	public int tid;
	public int lv;
	public int skin;
    public AI.Character character;
    public heroTabelProp prop;
    public bool isMaster;
    public bool isHuman;
    //战绩统计
    public int OccupySucceedCount;  //占领成功
    public int KillingCount;        //杀人数
    public int DeathCount;          //死亡数

    static public PlayerInfo CreateAsHuman(int index, netprotocol.tPlayer player, bool isMaster){
        return new PlayerInfo{
            index = index,
            pid = player.pid,
            nickname = player.nickname,
            tid = player.tid,
            lv = player.lv,
            skin = player.skin,
            prop = heroTabel._tabel[player.tid],
            isMaster = isMaster,
            isHuman = true
        };
    }
    
    /// <summary>
    /// Bots keep the default index 0 and an empty pid, and get a random character plus the
    /// account's skin for that role at level 1.
    /// </summary>
    static public PlayerInfo CreateAsBot(string nickname, int tid){
        return new PlayerInfo{
            pid = string.Empty,
            nickname = nickname,
            tid = tid,
            lv = 1,
            skin = Account.Instance.SkinIdOfRole(tid, 1),
            character = Character.RandomOne(),
            prop = heroTabel._tabel[tid],
            isMaster = false,
            isHuman = false
        };
    }

    /// <summary>
    /// The copy is always a bot and never the master. It shares the character reference with the
    /// source, and its match counters start from zero.
    /// </summary>
    public PlayerInfo Clone(){
        PlayerInfo p = new PlayerInfo{
            index = this.index,
            pid = this.pid,
            nickname = this.nickname,
            tid = this.tid,
            lv = this.lv,
            skin = this.skin,
            character = this.character,
            prop = this.prop,
            isMaster = false,
            isHuman = false
        };
        return p;
    }
}



public class RoomCore : Singleton<RoomCore> {
    netprotocol.MultiGame_GetMatchResultToC _result;
    int _myIndex;
    bool _gameStart;

    List<PlayerInfo> _AGrp = new List<PlayerInfo>();
    List<PlayerInfo> _BGrp = new List<PlayerInfo>();

    FrameBuffer _frameBuffer;
    float _nextUploadTime;
    netprotocol.Room_FrameDataToS _req = new netprotocol.Room_FrameDataToS();
    bool EnableVirtualNet = false; //虚拟网

    public int RoomKconn{
        get { return _result.kconn; }
    }

    public int FPS{
        get { return _result.fps; }
    }

    public List<PlayerInfo> AGrp{
        get { return _AGrp; }
    }

    public List<PlayerInfo> BGrp{
        get { return _BGrp; }
    }

    public FrameBuffer FrameBuffer{
        get { return _frameBuffer; }
    }

    public void StartRoom(netprotocol.MultiGame_GetMatchResultToC r){
        _result = r;
        NetCore.FrameInputDoor.BindToSever(r.ip, r.udp_port);
        RandomEx.Init(r.kconn);
        Character.Init();
        PhyicsEngine.PhysicsWorld.Instance.Init();

        _gameStart = false;

        _frameBuffer = new FrameBuffer();
        _frameBuffer.Init(r.fps, r.frame_redundance, null);
        
        // Even positions in the server group go to camp A and odd ones to camp B. _myIndex is the
        // master's position and is sent one-based in handshakes and input.
        for (int i = 0; i < r.group.Count; i++){
            var member = r.group[i];
            bool isMaster = Account.Instance.isMaster(member.pid);
            if (isMaster){
                _myIndex = i;
            }

            PlayerInfo p = null;

            // An empty pid marks a bot whose nickname carries a numeric id into the random name
            // table; a non-numeric nickname makes Convert.ToInt32 throw.
            if (string.IsNullOrEmpty(member.pid))
            {
                //bot
                int rand_id = Convert.ToInt32(member.nickname);
                string random_name = randomnameTabel._tabel[rand_id].cn;
                p = PlayerInfo.CreateAsBot(random_name, member.tid);                
            }else{
                p = PlayerInfo.CreateAsHuman(i, member, isMaster);
            }
            // The camps are not cleared here, so ExitRoom must run before the next StartRoom or
            // earlier players stay in the lists.
            List<PlayerInfo> camp = i % 2 == 0 ? _AGrp : _BGrp;
            camp.Add(p);
        }

        // A first-time player gets one extra idle bot appended to camp B, after all server
        // members.
        if (Account.Instance.isFirstPlaying){
            PlayerInfo first = PlayerInfo.CreateAsBot("神秘人", 1);
            first.character.isNoThinking = true;
            _BGrp.Add(first);
        }
    }

    public void ExitRoom(){
        _AGrp.Clear();
        _BGrp.Clear();
        NetCore.FrameInputDoor.Close();
        NetCore.FrameConnect.Clear();
        PhyicsEngine.PhysicsWorld.Instance.Release();
    }

    public void OnPrepareGame(){
        SingletonUnity<GameCore>.Instance.StartCoroutine(HandShakeToRoom());
    }
    
    /// <summary>
    /// The same message object is resent every second until OnStartGame sets _gameStart, each time
    /// carrying the current real time.
    /// </summary>
    System.Collections.IEnumerator HandShakeToRoom(){
        netprotocol.Room_HandshakeToS msg = new netprotocol.Room_HandshakeToS();
        while (!_gameStart){
            msg.kconn = _result.kconn;
            msg.index = _myIndex + 1;
            msg.loaded = true;
            msg.client_time = Time.realtimeSinceStartup;
            NetCore.FrameInputDoor.SendMsg(msg);
            yield return new WaitForSeconds(1);
        }
    }

    public void OnStartGame(bool shouldStart){
        // Only the first call with shouldStart true takes effect; later calls change nothing.
        if (!_gameStart && shouldStart){
            _gameStart = true;
            if (EnableVirtualNet){
                SingletonUnity<GameCore>.Instance.StartCoroutine(VNet());
            }
        }
    }

    /// <summary>
    /// Feeds the buffer locally instead of from the server. One input slot holds this client's
    /// packed input, and the frame and list objects are reused each time. At 20 fps each wait is
    /// 1/20 - 0.005 = 0.045 s.
    /// </summary>
    System.Collections.IEnumerator VNet(){
        LocalFrameImpl frame = new LocalFrameImpl();
        frame.frameInputs.Add(0);
        List<LocalFrame> frame_list = new List<LocalFrame>();
        frame_list.Add(frame);

        for (int frameSn = 1;_gameStart;frameSn++){
            yield return new WaitForSeconds(1.0f / _result.fps - 0.005f);

            frame.frameSn = frameSn;
            frame.frameInputs[0] = InputCore.Instance.Pack();
            _frameBuffer.AddList(frame_list, false);
        }
    }

    public void OnFinishGame(){
        netprotocol.Room_FinishToS msg = new netprotocol.Room_FinishToS();
        msg.kconn = _result.kconn;
        NetCore.FrameInputDoor.SendMsg(msg);
        Account.Instance.TotalMatchCount ++;
    }
    
    // Update is called once per frame
    public void Update () {
        if (!_gameStart){
            return;
        }
        
        float now = Time.realtimeSinceStartup;

        if (now > _nextUploadTime && _frameBuffer.isUploadable()){
            // Throttles uploads to one per frame interval, about 0.067 s at 15 fps. The timer
            // advances even when the master cannot be controlled and nothing is sent.
            _nextUploadTime = now + (1.0f / _result.fps);

            int input = InputCore.Instance.Pack();
            if(SingletonUnity<GameCore>.Instance.Master.isControllable())
            {
                _req.kconn = _result.kconn;
                _req.index = _myIndex+1;
                _req.input = input;
                NetCore.FrameInputDoor.SendMsg(_req);
            }

        }

        int first = 0;
        int last = 0;
        // On a gap, the frame connection is restarted and the missing range from first to last is
        // requested; the answer arrives in OnRoomPollFrame.
        if (_frameBuffer.isLost(now, ref first, ref last)){
            Debug.LogErrorFormat("Lost Frame Pair {0}-{1}, 调度补帧!!!!!", first, last);

            netprotocol.Room_PollFrameToS msg = new netprotocol.Room_PollFrameToS();
            msg.room_id = _result.room_id;
            msg.kconn = _result.kconn;
            msg.first_frame_sn = first;
            msg.last_frame_sn = last;

            NetCore.FrameConnect.ManualShutdown();
            NetCore.FrameConnect.SetUP(_result.ip, _result.tcp_port);
            NetCore.FrameConnect.SendMsg(msg);
        }
    }

    public void OnRoomFrameData(netprotocol.Room_FrameDataToC data){
        // Server frames are ignored before the start and while the local virtual feed supplies
        // frames.
        if (!_gameStart || EnableVirtualNet){
            return;
        }

        _frameBuffer.AddList(LocalFrameImpl.Convert(data.frame_list), false);
    }

    public void OnRoomPollFrame(netprotocol.Room_PollFrameToC data){
        // The connection opened for the poll is shut once the reply is in; if AddLostList reports
        // false, the failure is only logged.
        NetCore.FrameConnect.ManualShutdown();
        if (!_frameBuffer.AddLostList(LocalFrameImpl.Convert(data.frame_list))){
            Debug.LogError("补帧失败!!!!!!!!!!!!!!!");
        }
    }

    public List<LocalFrame> NextFrame(){
        return _frameBuffer.Next(Time.realtimeSinceStartup);
    }
}
