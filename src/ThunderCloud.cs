using System;
using UnityEngine;
using AI;

/// <summary>
/// 闪电云（玩家附属实体）
/// </summary>
public class ThunderCloud : IntelligentEntity
{
	#region Fields
	/// <summary>
	/// 搜索范围(以主人的位置为圆心)
	/// </summary>
	[Header("搜索范围(以主人的位置为圆心)")]
	[SerializeField] private float _searchRange = 12;
	
	/// <summary>
	/// 跟随主人速率
	/// </summary>
	[Header("跟随主人速率")]
	[SerializeField] private float _followMasterRatio = 0.15f;
	
	/// <summary>
	/// 追击敌人速率
	/// </summary>
	[Header("追击敌人速率")]
	[SerializeField] private float _followHostileRatio = 0.25f;
	
	/// <summary>
	/// 锁定敌人周期 单位: 秒
	/// </summary>
	[Header("锁定敌人周期 单位: 秒")]
	[SerializeField] private float _lockInterval = 2.5f;
	
	/// <summary>
	/// 攻击延时 (动画时长)
	/// </summary>
	[Header("攻击延时 (动画时长)")]
	[SerializeField] private float _attackDelay = 1.0f;
	
	/// <summary>
	/// 攻击判定范围
	/// </summary>
	[Header("攻击判定范围")]
	[SerializeField] private float _attackRange = 2.5f;
	
	/// <summary>
	/// 攻击间隔 单位: 秒
	/// </summary>
	[Header("攻击间隔 单位: 秒")]
	[SerializeField] private float _CD = 1.5f;

	/// <summary>
	/// 偏移
	/// </summary>
	private Vector2 _offset;

	/// <summary>
	/// 主人
	/// </summary>
	private GamePlayer _master;

	/// <summary>
	/// 感知记忆
	/// </summary>
	private SensoryMemory _sensoryMemory;

	/// <summary>
	/// 感知调节器
	/// </summary>
	private Regulator _regulatorSensory;

    /// <summary>
    /// 当前状态
    /// </summary>
    private Action _currentState;

	/// <summary>
	/// 准备攻击
	/// </summary>
	private int _attackDelayTick;

	/// <summary>
	/// 下次攻击
	/// </summary>
	private int _nextAttackTick;

	/// <summary>
	/// 攻击动作完成-以便返回到Follow动作
	/// </summary>
	private int _attackEndTick;

	/// <summary>
	/// 动画器
	/// </summary>
	private Animate _animate;

    /// <summary>
    /// 过滤器
    /// </summary>
    private EntityManager.SEARCH_FILTER _searchFilter;
    #endregion

    #region 外部接口
    /// <summary>
    /// 创建   
    /// </summary>
    /// <returns></returns>
    public static ThunderCloud Create(GamePlayer master)
	{
		// The prefab is chosen by the master's camp, for example "thunder_cloud_A".
		var path = string.Format("{0}thunder_cloud_{1}", PathManager.AvatarPath, master.Camp);
		var skin = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(path));
		var instance = skin.GetComponent<ThunderCloud>();
		// The master must be assigned before OnCreated, which reads it.
		instance._master = master;
		instance.OnCreated();
		return instance;
	}
    #endregion

    #region For Entity
    /// <summary>
    /// 当创造时
    /// </summary>
    /// <param name="home">Home.</param>
    public override void OnCreated(Vector2 home = default(Vector2))
	{
		_offset = Vector2.zero;
		_offset.y = 2.1f;
		// Sharing the master's RelationId credits the cloud's kills to the master through
		// OnDeath's killer lookup.
		RelationId = _master.RelationId;
		_sensoryMemory = new SensoryMemory(_master, _lockInterval, _searchRange);
		// Sensory memory is refreshed on a regulator rather than every update.
		_regulatorSensory = new Regulator(1f);
		_currentState = State_Follow;
        _searchFilter = SearchFilter;
		_animate = gameObject.AddComponent<Animate>();
		_animate.Play("idle", true, true);
        SetPosition(_master.Position);
	}

    /// <summary>
    /// 当update
    /// </summary>
	public override void OnUpdate()
	{
		if (_regulatorSensory.isReady())
		{
			_sensoryMemory.Update();
		}
		_currentState();
	}

    /// <summary>
    /// 当渲染时
    /// </summary>
	public override void OnRender()
	{
        // pos-lerp should be considered in render frame rate
		// The render transform eases 5% toward the logical position each render frame, smoothing
		// movement between logic ticks.
		Trans.position = Vector3.Lerp(Trans.position, Position, 0.05f);
	}

    /// <summary>
    /// 当某事件发生时
    /// </summary>
    /// <param name="eventType">Event type.</param>
    /// <param name="param">Parameter.</param>
	public override void OnEvent(EEntityEvent eventType, object param)
	{
		if (eventType == EEntityEvent.Death)
		{
			_sensoryMemory.RemovePlayer(param as Entity);
		}
	}

    /// <summary>
    /// 标记进行销毁
    /// </summary>
    public override void MarkDestroy()
	{
		Singleton<EntityManager>.Instance.Mark<ThunderCloud>(this, true);
	}

    /// <summary>
    /// 销毁
    /// </summary>
    public override void Destroy()
	{
		_animate.Destroy ();
		base.Destroy();
	}
    #endregion

    #region State
    /// <summary>
    /// 跟随状态
    /// </summary>
    void State_Follow()
	{
		var closestPlayer = _sensoryMemory.GetClosestPlayer(_master.HostileCamp, EEntityStatus.None);
		if (closestPlayer != null)
		{
			var targetPos = closestPlayer.Position + _offset;
			Position = Vector2.Lerp(Position, targetPos, _followHostileRatio);
			// An attack starts only when the cloud is within 0.3 of the target point and the
			// cooldown tick has been reached.
			if (isAtPosition(targetPos, 0.3f) && FrameTime.Tick >= _nextAttackTick)
			{
				_currentState = State_Attack;
				_attackDelayTick = FrameTime.NextTick(_attackDelay);
			}
		}
		else
		{
			Position = Vector2.Lerp(Position, _master.Position + _offset, _followMasterRatio);
		}
	}

    /// <summary>
    /// 攻击
    /// </summary>
    void State_Attack()
	{
		// Damage waits until the attack delay has passed, so the strike lines up with the
		// animation.
		if (FrameTime.Tick > _attackDelayTick)
		{
			// attack
			var closestPlayers = Singleton<EntityManager>.Instance.FindAllInRange<GamePlayer>(Position - _offset, _attackRange, _searchFilter);
			for (int i = 0; i < closestPlayers.Count; i++)
			{
				var badGuy = closestPlayers[i];
				if (badGuy.isTouchable())
				{
					badGuy.OnTouchedByHostile(this);
				}
			}

            // refresh cd
            _nextAttackTick = FrameTime.NextTick(_CD);
			// The wait is padded by 10% beyond the animation length so the attack finishes before
			// the cloud returns to idle.
			_attackEndTick = FrameTime.NextTick(_animate.Duration("attack") * 1.1F);
			_currentState = State_WaitAttackingEnd;

			// anima
			_animate.Play("attack", false, true);
			// sounds
			SingletonUnity<SoundManager>.Instance.PlaySound("leishen_yunhit", Trans.position);
			// fx
			Vector3 heightOffset = Vector3.zero;
			heightOffset.y += -2.1f;
			Singleton<ParticleManager>.Instance.PlayParticleFx("fx_leiyunhit", 1f, Trans.position + heightOffset, null, false);
		}
	}

    /// <summary>
    /// 等待攻击结束
    /// </summary>
    void State_WaitAttackingEnd()
	{
		// The end tick may already be behind (a zero-length attack clip), so it is reached or passed.
		if (FrameTime.Tick >= _attackEndTick)
		{
			_animate.Play("idle", true, true);
			_currentState = State_Follow;
		}
	}

    /// <summary>
    /// 过滤
    /// </summary>
    /// <param name="guy">Guy.</param>
    private bool SearchFilter(Entity guy)
	{
		return _master.isHostile(guy);
	}
	#endregion
}
