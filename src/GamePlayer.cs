using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 玩家实体
/// </summary>
public class GamePlayer : IntelligentEntity
{
    #region 声明
    /// <summary>
    /// 跑步-加速
    /// </summary>
	public string AnimaName_RunSpeedUp = "run_jifang";

	/// <summary>
    /// 跑步-减速
    /// </summary>
	public string AnimaName_RunSlowDown = "run_bifang";

	/// <summary>
    /// 跑步-正常
    /// </summary>
	public string AnimaName_RunNormal = "run";

	/// <summary>
    /// 信息栏（HUD）
    /// </summary>
	private HUDInfo _infoBar;

	/// <summary>
    /// 表情栏（HUD）
    /// </summary>
	private HUDEmotion _emotionBar;

	/// <summary>
    /// 统计数据栏（HUD）
    /// </summary>
	private HUDChart _chartBar;

	/// <summary>
    /// 皮肤
    /// </summary>
	private GameObject _skin;

	/// <summary>
    /// 我的指示箭头
    /// </summary>
	private GameObject _arrow;

	/// <summary>
    /// 加速特效
    /// </summary>
	private GameObject _fxSpeedUp;

	/// <summary>
    /// 玩家信息
    /// </summary>
	private PlayerInfo _playerInfo;

	/// <summary>
    /// 我
    /// </summary>
	private bool _isMaster;

	/// <summary>
    /// 出生点
    /// </summary>
	private Vector2 _home;

	/// <summary>
    /// 当前状态期望时长
    /// </summary>
	private FrameTime.Timer _timerStun = new FrameTime.Timer();

	/// <summary>
    /// 击晕后&再次二次碰触的倒计时时间
    /// </summary>
	private FrameTime.Timer _timerSecTouch = new FrameTime.Timer();

	/// <summary>
    /// 延迟重生时长
    /// </summary>
	private FrameTime.Timer _timerSpawn = new FrameTime.Timer();

	/// <summary>
    /// 禁止移动期望时长
    /// </summary>
	private FrameTime.Timer _timerNoControl = new FrameTime.Timer();

	/// <summary>
    /// 无敌期望时长
    /// </summary>
	private FrameTime.Timer _timerNoTouch = new FrameTime.Timer();

	/// <summary>
    /// 救援冷却期望时间
    /// </summary>
	private FrameTime.Timer _timerRescure = new FrameTime.Timer();

	/// <summary>
    /// 下次震屏经历时间
    /// </summary>
	private float _nextShakingCameraExp;

	/// <summary>
    /// 下次刷新帧缓冲时间（解决画质变糊问题）
    /// </summary>
	private float _nextUpdateFrameBufferShow;

	/// <summary>
    /// 出生时间
    /// </summary>
	private float _spawnDelay;

	/// <summary>
    /// 出生时间递增
    /// </summary>
	private float _spawnDelayInc;

	/// <summary>
    /// 最大出生时间
    /// </summary>
	private float _spawnDelayMax;

	/// <summary>
    /// 二次碰触延迟
    /// </summary>
	private float _secTouchDelay;

	/// <summary>
    /// 占领时间
    /// </summary>
	private float _occupyTime;

	/// <summary>
    /// 晕眩免疫
    /// </summary>
	private float _stunResistance;

	/// <summary>
    /// 减速免疫
    /// </summary>
	private float _slowResistance;

	/// <summary>
    /// 复活速度
    /// </summary>
	private float _rebirthSpeed;

    /// <summary>
    /// 当前血量
    /// </summary>
	private int _curHp;

	/// <summary>
    /// 凶手Id
    /// </summary>
	private int _killerId;

	/// <summary>
    /// 晕眩后是否死亡
    /// </summary>
	private bool _deathOnStunOver;

	/// <summary>
    /// 无敌掩码
    /// </summary>
	private EEntityStatus _maskNoTouch;

	/// <summary>
    /// 无控制状态掩码
    /// </summary>
	private EEntityStatus _maskNoControl;

	/// <summary>
    /// 怒气值
    /// </summary>
	private int _superSkillEnergy;

	/// <summary>
    /// 当前所占有的点
    /// </summary>
	private OccupyPoint _curOccupyPoint;

	// behaviours
	/// <summary>
    /// 动画器
    /// </summary>
	private Animate _animate;

	/// <summary>
    /// 运动器
    /// </summary>
	private Locomotor _locomotor;

	/// <summary>
    /// 技能
    /// </summary>
	private Skill _skill;

	/// <summary>
    /// 背包
    /// </summary>
	private Inventory _inventory;

	/// <summary>
    /// buff
    /// </summary>
	private Buff _buff;
    #endregion

    #region 属性方法
    /// <summary>
    /// 信息栏
    /// </summary>
    public HUDInfo InfoBar
    {
        get
        {
            return _infoBar;
        }
    }

    /// <summary>
    /// 表情栏
    /// </summary>
    public HUDEmotion EmotionBar
    {
        get
        {
            return _emotionBar;
        }
    }

    /// <summary>
    /// 统计数据栏
    /// </summary>
    public HUDChart ChartBar
    {
        get
        {
            return _chartBar;
        }
    }

    /// <summary>
    /// 皮肤
    /// </summary>
    public GameObject Skin
    {
        get
        {
            return _skin;
        }
    }

    /// <summary>
    /// 玩家信息
    /// </summary>
    public PlayerInfo PlayerInfo
    {
        get
        {
            return _playerInfo;
        }
        set
        {
            _playerInfo = value;
        }
    }

    /// <summary>
    /// 英雄属性
    /// </summary>
    public heroTabelProp Property
    {
        get
        {
            return _playerInfo.prop;
        }
    }

    /// <summary>
    /// 是否是我
    /// </summary>
    public bool isMaster
    {
        get
        {
            return _playerInfo.isMaster;
        }
    }

    /// <summary>
    /// 是否是真人
    /// </summary>
    public bool isHuman
    {
        get
        {
            return _playerInfo.isHuman;
        }
    }

    /// <summary>
    /// 出生点
    /// </summary>
    public Vector2 Home
    {
        get
        {
            return _home;
        }
    }

    /// <summary>
    /// 晕眩减免
    /// </summary>
    public float StunResistance
	{
		get
		{
			return _stunResistance;
		}
		set
		{
			_stunResistance = value;
		}
	}

	/// <summary>
    /// 复活速度
    /// </summary>
	public float RebirthSpeed
	{
		get
		{
			return _rebirthSpeed;
		}
		set
		{
			_rebirthSpeed = value;
		}
	}

	/// <summary>
    /// 当前血量
    /// </summary>
	public int CurHp
	{
		get
		{
			return _curHp;
		}
		set
		{
			// Clamped at zero so repeated hits never drive hit points negative, and the CurHp == 0
			// stun check in OnTouchedByHostile still fires.
			_curHp = Math.Max(0, value);
		}
	}

	/// <summary>
    /// 己方占领的点
    /// </summary>
	public OccupyPoint CurOccupyPoint
	{
		get
		{
			return _curOccupyPoint;
		}
	}

	/// <summary>
    /// 当前怒气值
    /// </summary>
	public int SuperSkillEnergy
	{
		get
		{
			return _superSkillEnergy;
		}
		set
		{
			// Capped at ESuperSkillEnergy.Max so isSuperSkillEnergyFull can test for equality.
			// Only the top is clamped; a negative increment can push the value below zero.
			_superSkillEnergy = Math.Min(value, ESuperSkillEnergy.Max);
		}
	}

	/// <summary>
    /// 怒气数值百分比
    /// </summary>
	public int SuperSkillEnergyLevel
	{
		get
		{
			// Cast to float before dividing, otherwise integer division would give 0 for every
			// value below Max. For example, 30 out of a Max of 120 gives 0.25, reported as 25.
			float level = ((float)_superSkillEnergy) / ESuperSkillEnergy.Max;
			return (int)(level*100);
		}
	}

	/// <summary>
    /// 是否怒气值已满
    /// </summary>
	public bool isSuperSkillEnergyFull
	{
		get
		{
			return _superSkillEnergy == ESuperSkillEnergy.Max;
		}
	}

    /// <summary>
    /// 设置无法控制时间
    /// </summary>
    /// <param name="seconds">秒数</param>
	public void SetNoControlExp(float seconds)
	{
		_timerNoControl.Next(seconds);
	}

    /// <summary>
    /// 设置无敌时间
    /// </summary>
    /// <param name="seconds">秒数</param>
	public void SetNoTouchExp(float seconds)
	{
		_timerNoTouch.Next(seconds);
	}

	/// <summary>
    /// 救援冷却比例
    /// </summary>
	public float RescureCoolingRatio
	{
		get
		{
			// Left goes negative once the timer has expired, so it is clamped to 0. The ratio then
			// falls from 1 right after a rescue to 0 when the rescue is ready again.
			float left = Math.Max(FrameTime.ToSeconds(_timerRescure.Left), 0);
			return left / EEntityNumeric.RescureCooling;
		}
	}

    /// <summary>
    /// 动画器
    /// </summary>
    public Animate Animate
    {
        get
        {
            return _animate;
        }
    }

    /// <summary>
    /// 运动器
    /// </summary>
    public Locomotor Locomotor
    {
        get
        {
            return _locomotor;
        }
    }

    /// <summary>
    /// 背包
    /// </summary>
    public Inventory Inventory
    {
        get
        {
            return _inventory;
        }
    }

    /// <summary>
    /// buff
    /// </summary>
    public Buff Buff
    {
        get
        {
            return _buff;
        }
    }

    /// <summary>
    /// 技能
    /// </summary>
    public Skill Skill
    {
        get
        {
            return _skill;
        }
    }
    #endregion

	public static GamePlayer Create()
	{
		string path = PathManager.AvatarPath + "role_generic"; 
		return LoaderBase.CreateObj<GamePlayer>(path);
	}

    #region 外部接口
    /// <summary>
    /// 当创造时
    /// </summary>
    /// <param name="home">作为出生点</param>
    public override void OnCreated(Vector2 home = default(Vector2))
	{
		// Attributes must be set before SetPosition and the skin load, since later steps read
		// Speed, BoundRadius and the player's info.
		InitAttribute();
		SetPosition(_home = home);
		Trans.name = "GamePlayer_" + _playerInfo.nickname;
		LoadOriginalSkin();
		
		// create behaviours
		_animate = gameObject.AddComponent<Animate>();
		// The Animate component is added after LoadOriginalSkin, so the first ChangeSkin call runs
		// while _animate is still null. This works only because _skin is null on that first call
		// and _animate.Clean is skipped.
		PlayAnimation("born", true);
		// Camp A faces the default way; every other camp is mirrored.
		FlipAnimation(Camp != EGameCamp.A);

		_locomotor = this.Component<Locomotor>();
		_inventory = this.Component<Inventory>();
		// The inventory limits come from the hero table, so they must be set before any item can
		// be taken.
		_inventory.SlotLimit = PlayerInfo.prop.ItemSlot;
		_inventory.SlotCapacity = PlayerInfo.prop.ItemNumber;

		_buff = this.Component<Buff>();
		_skill = this.Component<Skill>();
		_skill.Add (ESkillType.Fixed);
		_skill.Add(ESkillType.Passive);
		_skill.Add (ESkillType.Super);

		Component<CPhysics>().Init();

		// create entity binding assets
		_arrow = Trans.Find ("Arrow").gameObject;
		_arrow.SetActive(isMaster);
		
		// load info bar
		_infoBar = Instantiate(Resources.Load<HUDInfo>(PathManager.HUDPath + "HUDInfo"));
		_infoBar.SetName(_playerInfo.nickname, Camp);
		_infoBar.Target = transform;
		SingletonUnity<HUDCore>.Instance.AddHUD(_infoBar);
		
		// load emotion bar
		_emotionBar = Instantiate(Resources.Load<HUDEmotion>(PathManager.HUDPath + "HUDEmotion"));
		_emotionBar.PlayEmotion("huaixiao");
		_emotionBar.Target = transform;
		SingletonUnity<HUDCore>.Instance.AddHUD(_emotionBar);
		
		// load chart bar
		_chartBar = Instantiate(Resources.Load<HUDChart>(PathManager.HUDPath + "HUDChart"));
		_chartBar.Target = transform;
		SingletonUnity<HUDCore>.Instance.AddHUD(_chartBar);
		
		// load speed up fx
		_fxSpeedUp = Singleton<ParticleManager>.Instance.PlaySpriteFx("fx_sprite_speedup", 0, new Vector2());
		// The effect is spawned at the origin, so adding the player's position moves it onto the
		// player before it is parented.
		_fxSpeedUp.transform.position = _fxSpeedUp.transform.position + Trans.position;
		_fxSpeedUp.transform.SetParent(Trans);
	}

	/// <summary>
    /// 初始化一些基本属性
    /// </summary>
	private void InitAttribute()
	{
		CurHp = 1;
		_superSkillEnergy = ESuperSkillEnergy.InitialValue;
		// read-only value: ref player's property
		_maskNoTouch = EEntityStatus.Stealth | EEntityStatus.Buff_Shield;
		_maskNoControl = EEntityStatus.Stun | EEntityStatus.AutoRebirth;
		// read-write value: ref numeric
		_spawnDelay = EEntityNumeric.PlayerSpawnDuration;
		_spawnDelayInc = EEntityNumeric.PlayerSpawnDurationIncre;
		_spawnDelayMax = EEntityNumeric.MaxPlayerSpawnDuration;
		_secTouchDelay = EEntityNumeric.SecondaryTouchDelay;
		// read then random
		LeadStunToDeath = false;
		LeadStunTime = PlayerInfo.prop.LeadStunTime;
		ImpactRatio = PlayerInfo.prop.ImpactRatio;
		BoundRadius = PlayerInfo.prop.BoundRadius;
		Speed = PlayerInfo.prop.Speed;
		_occupyTime = PlayerInfo.prop.OccupyTime;
		_stunResistance = PlayerInfo.prop.StunResistance;
		_slowResistance = PlayerInfo.prop.SlowResistance;
		_rebirthSpeed = PlayerInfo.prop.ReburnSpeed;
	}
    #endregion

    #region 内部接口
    // 皮肤相关
    /// <summary>
    /// 加载初始化皮肤
    /// </summary>
    public void LoadOriginalSkin()
	{
		ChangeSkin(avatarTabel._tabel[_playerInfo.skin].res, Camp);
	}

    /// <summary>
    /// 改变皮肤
    /// </summary>
    /// <param name="skin">皮肤资源名称</param>
    /// <param name="camp">阵营</param>
	public void ChangeSkin(string skin, EGameCamp camp)
	{
		if (_skin != null)
		{
			UnityEngine.Object.Destroy(_skin);
			_skin = null;
			_animate.Clean();
		}
		// Camp A uses the bare resource name; other camps load a variant named "<skin>_<camp>".
		string skinName = string.Empty;
		if (camp == EGameCamp.A)
			skinName = skin;
		else
			skinName = string.Format ("{0}_{1}", skin, camp.ToString ());
		_skin = LoaderBase.CreateObj (PathManager.AvatarSkinPath + skinName);
		_skin.name = skinName;
		// The offset is added before reparenting so the prefab's own offset is kept relative to
		// the player.
		_skin.transform.position = _skin.transform.position + Trans.position;
		_skin.transform.SetParent(transform);
		_skin.transform.localScale = Vector3.one;
	}
    #endregion

    #region For Entity
    /// <summary>
    /// 无敌状态
    /// </summary>
    /// <returns><c>true</c>, if touchable was ised, <c>false</c> otherwise.</returns>
	public bool isTouchable()
	{
		// The player can be touched only when neither stealth nor shield status is set and the
		// invulnerability timer has run out.
		return !CheckStatus(_maskNoTouch) && _timerNoTouch.Timeout;
	}

    /// <summary>
    /// 振动类型的无法控制状态
    /// </summary>
    /// <returns><c>true</c>, if controllable was ised, <c>false</c> otherwise.</returns>
    public bool isControllable()
	{
		// Stun or auto-rebirth status, or a running no-control timer, blocks control.
		return !CheckStatus(_maskNoControl) && _timerNoControl.Timeout;
	}

	/// <summary>
    /// 当敌方碰触时
    /// </summary>
    /// <returns>The touched by hostile.</returns>
    /// <param name="badGuy">Bad guy.</param>
	public ETouchResult OnTouchedByHostile(Entity badGuy)
	{
		// 变羊的玩家不能致对方晕眩
		GamePlayer player = badGuy as GamePlayer;
		if (player != null && player.CheckStatus(EEntityStatus.ChangeToSheep))
		{
			return ETouchResult.Nothing;
		}

		// Energy is granted before the shield check, so even a blocked hit builds the meter.
		SuperSkillEnergy += ESuperSkillEnergy.Incre_Attack;
		// handle shiled
		if (Buff.Remove("Shield"))
		{
			// If a shield was present, it absorbs the hit: the target is knocked back and gets a
			// short window with no control and no touches, and it loses no hit points.
			_locomotor.Impact((Position - badGuy.Position).normalized * badGuy.ImpactRatio, true);
			SetNoControlExp(ENoControlDur.Generic);
			SetNoTouchExp(ENoControlDur.Generic);
			return ETouchResult.Guarded;
		}
		
		// handle stun
		bool isStun = CheckStatus(EEntityStatus.Stun);
		if (!isStun) {
			_killerId = badGuy.RelationId;
			CurHp--;
			// Knockback applies when the attacker is not a player, or when the target's hit points
			// after the hit are no higher than the attacker's.
			if (player == null || CurHp <= player.CurHp)
			{
				_locomotor.Impact((Position - badGuy.Position).normalized * badGuy.ImpactRatio, true);
			}
			if (CurHp == 0) {
				_deathOnStunOver = badGuy.LeadStunToDeath;
                Buff.RemoveAll();
                RemoveAllAndSetStauts(EEntityStatus.Stun);
                // If the stun ends in death, the full stun time is used. Otherwise it is scaled by
                // stun resistance, so for example 3 seconds × 0.5 gives 1.5 seconds.
                _timerStun.Next(badGuy.LeadStunTime * (_deathOnStunOver ? 1f : _stunResistance));
                // The second-touch timer sets a grace period. Until it ends, a stunned player can
                // be neither finished off by an enemy nor rescued by a friend.
                _timerSecTouch.Next(_secTouchDelay);
				OnEvent(EEntityEvent.Touched, null);
				// The hit effect plays at the midpoint between the two entities.
				Singleton<ParticleManager>.Instance.PlayParticleFx("fx_hit", 1.5f, Position + (badGuy.Position - Position) * 0.5f);
				PlaySound("Stun");
				string animation = _deathOnStunOver ? "dizzy2" : "dizzy";
				PlayAnimation(animation, true);
				if (isMaster)
				{
					// This sets the time of the next small shake in OnRender, so the big shake
					// here is not stacked with it right away.
					_nextShakingCameraExp = Time.realtimeSinceStartup + 1;
					SingletonUnity<CameraCore>.Instance.Shake(1, 0.22F);
				}
				//guide handle
				Messenger<GameGuideCore.eGameGuideProcess>.Invoke("gameGuide",GameGuideCore.eGameGuideProcess.AttckGuide);
				return ETouchResult.Stun;
			}
			else
			{
				OnEvent(EEntityEvent.Touched, null);
				SetNoControlExp(ENoControlDur.Generic);
				SetNoTouchExp(ENoControlDur.Generic);
				return ETouchResult.Rescured;
			}
		}
		else
		{
            // A second hostile touch after the grace period kills the player; during the grace
            // period it does nothing.
            if (_timerSecTouch.Timeout)
            {
                OnDeath(badGuy.RelationId);
                Messenger<GameGuideCore.eGameGuideProcess>.Invoke("gameGuide", GameGuideCore.eGameGuideProcess.killGuide);
                return ETouchResult.Death;
            }
            else
            {
                return ETouchResult.Nothing;
            }
		}
	}

	/// <summary>
    /// 当友方碰触时
    /// </summary>
    /// <returns>The touched by friend.</returns>
    /// <param name="guy">Guy.</param>
	public ETouchResult OnTouchedByFriend(GamePlayer guy)
	{
		bool isStun = CheckStatus(EEntityStatus.Stun);
		bool isDead = CheckStatus(EEntityStatus.Dead);
		// reject to rescure dead
		if (isDead || !guy._timerRescure.Timeout)
		{
			return ETouchResult.Nothing;
		}
		// rescure mate
		if (isStun && _timerSecTouch.Timeout)
		{
            Vector2 rescureDir = (Position - guy.Position).normalized;
            _locomotor.Impact(rescureDir * 10, true);
			PlayAnimation("born", false);
			SetNoControlExp(ENoControlDur.Generic);
			SetNoTouchExp(ENoControlDur.Generic);

			// A rescue revives the player without the Rebirth buff, unlike a timed respawn.
			OnRebirth(false);

			return ETouchResult.Rescured;
		}
		else
		{
			return ETouchResult.Nothing;
		}
	}

	/// <summary>
    /// 当救助队友
    /// </summary>
	public void OnRescuredFriend()
	{
		PlayAnimation("born", false);
		_locomotor.Stop();
		SetNoControlExp(ENoControlDur.Generic);
		SetNoTouchExp(ENoControlDur.Generic);

		// OnTouchedByFriend checks this cooldown on the rescuer, not on the player being rescued.
		_timerRescure.Next(EEntityNumeric.RescureCooling);
	}

	/// <summary>
    /// 开始占领点
    /// </summary>
    /// <param name="point">Point.</param>
	public void OnStartOccupyPoint(OccupyPoint point)
	{
		_curOccupyPoint = point;
	}

	/// <summary>
    /// 当占领成功点时
    /// </summary>
	public void OnOccupySucceed()
	{
        // This looks up the player by RelationId, which may not be this instance, and assumes the
        // lookup finds one.
        GamePlayer player = Singleton<EntityManager>.Instance.FindOne<GamePlayer>(RelationId);
		player.PlayerInfo.OccupySucceedCount++;
		SuperSkillEnergy += ESuperSkillEnergy.Incre_OccupySucceed;
	}

	/// <summary>
    /// 当结束占领点时
    /// </summary>
	public void OnEndOccupyPoint()
	{		
		_curOccupyPoint = null;
	}

	/// <summary>
    /// 当死亡时
    /// </summary>
	public void OnDeath(int killerId)
	{
		Singleton<ParticleManager>.Instance.PlaySpineFx("fx_death", "xiaoshi", 1.1f, Trans.position);
		
		// The player is hidden here; the Rebirth buff that OnRebirth adds shows them again.
		SetVisible(false);
		GamePlayer killer = Singleton<EntityManager>.Instance.FindOne<GamePlayer>(killerId);
		if (killer != null)
		{
			killer.SuperSkillEnergy += ESuperSkillEnergy.Incre_Kill;
			killer.PlayerInfo.KillingCount++;
			killer.PlayEmotion("huaixiao");
			Messenger<EGameCamp, string, string>.Invoke("killPlayer",
			                                            killer.Camp,
			                                            killer.PlayerInfo.nickname,
			                                            PlayerInfo.nickname);
		}
		PlayerInfo.DeathCount++;
		SuperSkillEnergy += ESuperSkillEnergy.Incre_BeKilled;
		// The respawn wait uses the current delay scaled by rebirth speed. The delay then grows
		// for the next death, up to the maximum. For example, with a base of 5, an increase of 2
		// and a maximum of 10, the waits are 5, 7, 9, 10, 10 (before scaling).
		_timerSpawn.Next(_spawnDelay * _rebirthSpeed);
		_spawnDelay = Math.Min(_spawnDelay + _spawnDelayInc, _spawnDelayMax);

		Buff.RemoveAll();
		RemoveAllAndSetStauts(EEntityStatus.Dead);
		// Items are dropped before moving home, so they scatter at the place of death.
		DropItem ();
		PlaySound("herodead");
		SetPosition(_home);
		if (isMaster)
		{
			SingletonUnity<CameraCore>.Instance.DeadAndStopAWhile();
		}
	}

    /// <summary>
    /// 重生
    /// </summary>
    /// <param name="fully">是否满血</param>
    private void OnRebirth(bool fully)
	{
		if (fully)
		{
			AddBuff("Rebirth");
			// Frames played in a batch may step past the tick whose render would close the countdown.
			if (isMaster)
			{
				SingletonUnity<PromptCore>.Instance.CloseSceneTip();
			}
		}
		RemoveAllStatus();
		Singleton<ParticleManager>.Instance.PlayParticleFx("fx_save", 3f, Position);
		PlaySound("Save");
		PlayEmotion("kaixin");
		CurHp = 1;
		Trans.localScale = Vector2.one;
	}

	/// <summary>
    /// 运动
    /// </summary>
    /// <param name="dir">方向</param>
	public void MoveTowards(Vector2 dir)
	{
		Component<Locomotor>().MoveTowards(dir);
		
		if (dir.sqrMagnitude != 0)
		{
			Facing = dir.normalized;
			FlipAnimation(Facing.x < 0);
		}
	}

	/// <summary>
    /// 插占领点旗子
    /// </summary>
	public void MakeMyPoint()
	{
		if (_timerNoTouch.Timeout)
		{
			if (SingletonUnity<GameRuleCore>.Instance.OnClickOccupy(this))
			{
				Buff.Remove("Stealth");
				Component<Locomotor>().Stop();
				AddStatus(EEntityStatus.Stand);
				PlayAnimation("hold", true, 1, true);
				PlayEmotion("zhanling");
				PlaySound("StartOccupy");
			}
		}
	}

	/// <summary>
    /// 使用背包指定物品
    /// </summary>
    /// <param name="slot">背包格子</param>
	public void UseItemAt(Inventory.ESlot slot)
	{
		bool result = false;
		Item item = _inventory.RemoveItemAt(slot);
		if (item)
		{
			result = true;
			Buff.Remove("Stealth");
			item.UseFor(this);
			Component<Locomotor>().Stop();
			SetNoControlExp(ENoControlDur.Generic);
			PlayAnimation("born", false);
			PlaySound(item.Attribute.soundName);
			OnEvent(EEntityEvent.UseItem, item.GetItemId());
			item.Destroy();
		}
		if (isMaster)
		{
			Messenger<Inventory.ESlot, bool>.Invoke("item_use_succeed", slot, result);
		}
	}

	/// <summary>
    /// 获得道具(当碰触道具点时)
    /// </summary>
    /// <returns><c>true</c>, if item was taked, <c>false</c> otherwise.</returns>
    /// <param name="item">Item.</param>
	public bool TakeItem(Item item)
	{
		bool result = isTouchable() && _inventory.AddItem(item);
		if (result)
		{
			SuperSkillEnergy += ESuperSkillEnergy.Incre_GetItem;
			if (isMaster)
			{
				PlaySound("GetItem");
				PlayEmotion("weixiao");
			}
		}
		return result;
	}

	/// <summary>
    /// 掉落道具
    /// </summary>
	public void DropItem()
	{
		List<Item> items = _inventory.ListOneAndRemoveAll ();
		if (items != null) 
		{
			foreach(var item in items)
			{
				Vector2 dir = Vector2.zero;
				// The scatter direction comes from the item ID and the current frame tick, so it
				// is reproducible within a frame and is not normalised.
				dir.x = Mathf.Sin (item.ID);
				dir.y = Mathf.Cos (item.ID + FrameTime.Tick);
				SingletonUnity<GameCore>.Instance.AddItem (item, Position, dir);
			}
		}
	}

	/// <summary>
    /// 为自己添加buff
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="param">Parameter.</param>
	public void AddBuff(string name, object param = null)
	{
		Buff.Add(name, param);
	}

	/// <summary>
    /// 为出生点距离限制
    /// </summary>
    /// <param name="distance">Distance.</param>
	public void RestrainFromHome(float distance)
	{
		if ((Position - _home).magnitude > distance)
		{
			// The player is pushed back against their facing direction, not toward home.
			_locomotor.Impact(-Facing * 8f, false);
			SetNoControlExp(ENoControlDur.Generic);
			PlaySound("Landchange");
		}
	}

	/// <summary>
    /// 获得技能
    /// </summary>
    /// <returns>The skill.</returns>
    /// <param name="skillType">Skill type.</param>
	public SkillBase GetSkill(ESkillType skillType)
	{
		return Skill.Get(skillType);
	}

	/// <summary>
    /// 技能是否可用
    /// </summary>
    /// <returns><c>true</c>, if skill is ready, <c>false</c> otherwise.</returns>
    /// <param name="skillType">Skill type.</param>
    /// <param name="param">Parameter.</param>
	public bool isSkillReady(ESkillType skillType, object param = null)
	{
		return Skill.GetIfReady(skillType, param) != null;
	}

	/// <summary>
    /// 使用技能
    /// </summary>
    /// <param name="skillType">Skill type.</param>
    /// <param name="param">Parameter.</param>
	public void UseSkill(ESkillType skillType, object param = null)
	{
		Skill.Cast(skillType, param);
	}

	/// <summary>
    /// 使用技能时
    /// </summary>
    /// <param name="noTouchTime">No touch time.</param>
    /// <param name="noControlTime">No control time.</param>
    /// <param name="sound">Sound.</param>
    /// <param name="animation">Animation.</param>
    /// <param name="loopAnimation">Loop animation.</param>
	public void OnUsingSkill(float noTouchTime, float noControlTime, string sound, string animation, bool flipAnimation = false, bool loopAnimation = false)
	{
		Buff.Remove("Stealth");
		_locomotor.Stop();
		SetNoTouchExp(noTouchTime);
		SetNoControlExp(noControlTime);
		if (!string.IsNullOrEmpty(sound))
		{
			PlaySound(sound);
		}
		PlayAnimation(animation, loopAnimation);
		FlipAnimation(flipAnimation);
	}

	/// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="loop">If set to <c>true</c> loop.</param>
	public void PlayAnimation(string name, bool loop, float timeScale = 1f, bool skippingSame = true)
	{
		// A player turned into a sheep always shows the looping run animation, whatever was
		// requested, and the time scale is left unchanged.
		if (CheckStatus(EEntityStatus.ChangeToSheep))
		{
			_animate.Play("run", true, true);
		}
		else
		{
			_animate.Play(name, loop, skippingSame);
		    _animate.SetTimeScale(timeScale);
		}
	}

	/// <summary>
    /// 反转动画
    /// </summary>
    /// <param name="flip">If set to <c>true</c> flip-X.</param>
	public void FlipAnimation(bool flip)
	{
		_animate.Flip(flip);
	}

	/// <summary>
    /// 播放脸谱动画
    /// </summary>
    /// <param name="emotionId">Emotion identifier.</param>
	public void PlayEmotion(string emotionId)
	{
		_emotionBar.PlayEmotion(emotionId);
	}

	/// <summary>
    /// 播放音效
    /// </summary>
	public void PlaySound(string id)
	{
		SingletonUnity<SoundManager>.Instance.PlaySound(id, Trans.position);
	}

	/// <summary>
    /// 隐藏或显示
    /// </summary>
	public override void SetVisible(bool b)
	{
		base.SetVisible(b);
		_infoBar.gameObject.SetActive(b);
		_emotionBar.gameObject.SetActive(b);
		_arrow.SetActive(b && isMaster);
	}

	/// <summary>
    /// 当update
    /// </summary>
	public override void OnUpdate()
	{
		// The speed scale is set before base.OnUpdate, presumably so this frame's movement uses
		// the rule-based scale.
		SpeedScale = SingletonUnity<GameRuleCore>.Instance.EnsureSpeedScale(Camp, Position);

		base.OnUpdate ();

		// handle rebirth
		if (CheckStatus(EEntityStatus.Dead) && _timerSpawn.Timeout)
		{
			OnRebirth(true);
		}
		// handle stun
		else if(CheckStatus(EEntityStatus.Stun) && _timerStun.Timeout)
		{
			if (_deathOnStunOver)
			{
				OnDeath(_killerId);
			}
			else
			{
			    OnRebirth(false);
			}
		}
	}

	/// <summary>
    /// 当渲染时
    /// </summary>
	public override void OnRender()
	{
		bool shouldEnableSpeedFx = isControllable() && isMoving() && SpeedScale > 1;
		_fxSpeedUp.SetActive (shouldEnableSpeedFx);
		if (shouldEnableSpeedFx)
		{
			Vector3 spScale = Vector3.one;
			if (Math.Abs(Velocity.x) > Math.Abs(Velocity.y))
			{
				spScale.x = 1.3f;
			}
			// The effect is mirrored to match the direction the player faces, as MoveTowards flips
			// the animation.
			spScale.x = spScale.x * (Facing.x < 0 ? -1 : 1);
			_fxSpeedUp.transform.localScale = spScale;
		}
		
		if (isControllable())
		{
			if (!CheckStatus(EEntityStatus.Stand))
			{
				string anima = "idle_1";
				if (isMoving())
				{
					if (SpeedScale > 1)
					{
						anima = AnimaName_RunSpeedUp;
					}
					else if (SpeedScale < 1)
					{
						anima = AnimaName_RunSlowDown;
					}
					else
					{
						anima = AnimaName_RunNormal;
					}
				}
				// Above normal speed the animation is fixed at double rate; otherwise the
				// animation rate follows the speed scale.
				PlayAnimation(anima , true, SpeedScale > 1 ? 2 : SpeedScale);
			}
			else
			{
				PlayAnimation("hold", true);
			}
		}

		base.OnRender();

		if (isMaster)
		{
			// shaking camera
			if (CheckStatus(EEntityStatus.Stun) && Time.realtimeSinceStartup > _nextShakingCameraExp)
			{
				SingletonUnity<CameraCore>.Instance.Shake(0.5F, 0.035F);
				_nextShakingCameraExp = Time.realtimeSinceStartup + 1;
			}
			
			// tip reborn
			int left = _timerSpawn.Left;
			// The prompt is closed here only when exactly 0 is left; an expired timer that reports a
			// negative value leaves it to OnRebirth, which closes it.
			if (left > 0)
			{
				string tip = ((int)FrameTime.ToSeconds(left)).ToString();
				SingletonUnity<PromptCore>.Instance.ShowSceneTip(tip);
			}
			else if (left == 0)
			{
				SingletonUnity<PromptCore>.Instance.CloseSceneTip();
			}
			
			// rotate arrow
            _arrow.transform.right = Vector3.Slerp(_arrow.transform.right, Facing, 0.2f);
		}
	}

	/// <summary>
    /// 当某事件发生时
    /// </summary>
    /// <param name="eventType">Event type.</param>
    /// <param name="param">Parameter.</param>
	public override void OnEvent(EEntityEvent eventType, object param)
	{
		base.OnEvent(eventType, param);
		
		if (eventType == EEntityEvent.Finish)
		{
			_infoBar.gameObject.SetActive(false);
			_emotionBar.gameObject.SetActive(false);
			_arrow.SetActive(false);
			_fxSpeedUp.SetActive(false);
			// NOT include in SetVisible method
			_animate.SetTimeScale(1);
			bool isWinner = Camp == SingletonUnity<GameRuleCore>.Instance.Winner;
			string animation = isWinner ? "born" : "death";
			PlayAnimation(animation, isWinner);
		}
	}

	/// <summary>
	/// Returns a <see cref="System.String"/> that represents the current <see cref="GamePlayer"/>.
	/// </summary>
	/// <returns>A <see cref="System.String"/> that represents the current <see cref="GamePlayer"/>.</returns>
	public override string ToString()
	{
		string str = string.Format("GamePlayer({0})-{1} En:{2}\r\n", 
		                           _playerInfo.nickname, 
		                           ID,
		                           _superSkillEnergy);
		return str + base.ToString();
	}

    /// <summary>
    /// 标记进行销毁
    /// </summary>
    public override void MarkDestroy()
	{
		Singleton<EntityManager>.Instance.Mark<GamePlayer>(this, true);
	}

    /// <summary>
    /// 销毁
    /// </summary>
    public override void Destroy()
	{
		LoaderBase.DestoryObj(_fxSpeedUp, -1);
		base.Destroy();
	}
    #endregion
}
