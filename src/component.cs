using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Drives an entity's motion each logic tick: a steering force is set by MoveTowards and applied in
/// OnUpdate, while Impact sets velocity directly.
/// </summary>
public class Locomotor : ComponentBase
{
	public bool ObstacleCollision
	{
		get { return _obstacleCollision; }
		set
		{
			_obstacleCollision = value;
		}
	}
		
	public void MoveTowards(Vector2 direction)
	{
		_force = direction * Inst.Speed * Inst.SpeedScale;
	}
	
	/// <summary>
	/// Replaces any current motion with a knockback; with shouldOrtho the direction snaps to its
	/// dominant axis, so (3, -1) becomes (3, 0), and a tie keeps y.
	/// </summary>
	public void Impact(Vector2 direction, bool shouldOrtho = true)
	{
		Stop();
		if (shouldOrtho)
		{//纠正为正的
			var a = Mathf.Abs(direction.x);
			var b = Mathf.Abs(direction.y);
			if ( a > b)
			{
				direction.y = 0;
			}
			else
			{
				direction.x = 0;
			}
		}

		// Knockback runs at half speed: a unit direction at Speed 4 and SpeedScale 1 gives
		// velocity 2.
		direction.x *= 0.5f;
		direction.y *= 0.5f;

		Inst.Velocity = direction * Inst.Speed * Inst.SpeedScale;
	}
	
	public void Stop()
	{
		Inst.Velocity = _force = Vector2.zero;
	}
	
	public override void OnUpdate()
	{
		// With no force, velocity decays to 40% each tick and snaps to zero below a squared
		// magnitude of 0.001, so a knockback dies out within a few ticks.
		bool empty = _force.sqrMagnitude == 0;
		if (empty) {
			Inst.Velocity *= 0.4f;
			if (Inst.Velocity.sqrMagnitude < 0.001f) {
				Inst.Velocity = Vector2.zero;
			}
		}
		_acceleration = _force;
		Inst.Velocity += _acceleration;
		// The cap applies only while a force is active, so a knockback with no force is never
		// clamped to Speed.
		if (_acceleration.sqrMagnitude > 0) {
			Inst.Velocity = Vector2.ClampMagnitude(Inst.Velocity, Inst.Speed * Inst.SpeedScale);
		}
		// With _obstacleCollision true this component never moves Position, and some other code
		// must advance it.
		if (!_obstacleCollision)
		{
			Inst.Position += Inst.Velocity / FrameTime.LFPS;
		}
	}
	
	public override void OnRender()
	{
		// The transform eases toward the logic position each frame instead of jumping, and faster
		// entities catch up quicker.
		float ratio = Inst.SpeedScale * FrameTime.LR_FPS_Ratio * 0.6f;
		Inst.Trans.position = Vector3.Lerp(Inst.Trans.position, Inst.Position, ratio);
	}

	public override string ToString()
	{
		string force = string.Format("\t\t\tForce: x {0}, y {1}\r\n", _force.x, _force.y);
		string vel = string.Format("\t\t\tVelocity: x {0}, y{1}\r\n", Inst.Velocity.x, Inst.Velocity.y);
		string speedScale = string.Format("\t\t\tSpeedScale: {0}\r\n", Inst.SpeedScale);
		return "\t\tLocomotor\r\n" + force + vel + speedScale;
	}
		
	Vector2 _force = new Vector2();
	Vector2 _acceleration = new Vector2();
	[SerializeField]
	bool _obstacleCollision = true;
}

/// <summary>
/// Holds a player's skills by type; each type can hold at most one skill, because Dictionary.Add
/// throws on a duplicate key.
/// </summary>
public class Skill : ComponentBase
{
	List<SkillBase> _skillList = new List<SkillBase>();
	Dictionary<ESkillType, SkillBase> _skillDic = new Dictionary<ESkillType, SkillBase>();

	static SkillBase Load(string path)
	{
		var res = Resources.Load<GameObject>(path);
		if (res == null)
		{
			return null;
		}

		var go = GameObject.Instantiate(res);
		return go.GetComponent<SkillBase>();
	}
		
	public void Add(ESkillType skillType)
	{
		// An unlisted type leaves the path as "Skill/" alone, and the load of that path decides
		// the result.
		var path = "Skill/";
		switch (skillType)
		{
			case ESkillType.Fixed:
				path += Player.PlayerInfo.prop.FixedSkill;
				break;
			case ESkillType.Super:
				path += Player.PlayerInfo.prop.SuperSkill;
				break;
			case ESkillType.Passive:
				path += Player.PlayerInfo.prop.PassiveSkill;
				break;
			default:
				break;
		}

		var skill = Load(path);
		if (skill == null)
		 {
			Debug.LogErrorFormat("can not load skill in path {0}", path);
			return;
		}
		skill.Player = Player;
		skill.OnCreate();

		// The dictionary and list must stay in step; the list gives a stable order for per-tick
		// updates.
		_skillDic.Add(skillType, skill);
		_skillList.Add(skill);
	}
		
	public void Remove(ESkillType skillType)
	{
		var skill = Get(skillType);
		if (skill)
		{
			_skillDic.Remove(skillType);
			_skillList.Remove(skill);
			GameObject.Destroy(skill.gameObject);
		}
	}

	public bool Cast(ESkillType skillType, object param)
	{
		var skill = GetIfReady(skillType, param);
		if (skill == null) { return false; }

		skill.Cast(param);
		skill.StartCooling();

		// A Super cast spends all energy, so it needs a full bar again before the next cast.
		if (skillType == ESkillType.Super)
		{
			Player.SuperSkillEnergy = 0;
		}
		return true;
	}

	public SkillBase Get(ESkillType skillType)
	{
		SkillBase skill = null;
		_skillDic.TryGetValue(skillType, out skill);
		return skill;
	}

	/// <summary>
	/// Returns the skill only if it exists, is not cooling, and its own Try accepts param; Super
	/// also needs full energy.
	/// </summary>
	public SkillBase GetIfReady(ESkillType skillType, object param)
	{
		var skill = Get(skillType);
		if (skill == null)
		{
			return null;
		}
		
		var condition = true;
		if (skillType == ESkillType.Super)
		{
			condition = Player.isSuperSkillEnergyFull;
		}
			
		if (condition && !skill.isCooling && skill.Try(param))
		{
			return skill;
		}
		return null;
	}

	public override void OnUpdate()
	{
		for (int i = 0; i < _skillList.Count; i++)
		{
			_skillList[i].OnUpdate();
		}
	}

	public override void OnRender()
	{
		for (int i = 0; i < _skillList.Count; i++)
		{
			_skillList[i].OnRender();
		}
	}

	public override void OnEvent(EEntityEvent eventType, object param)
	{
		for (int i = 0; i < _skillList.Count; i++)
		{
			_skillList[i].OnEvent(eventType, param);
		}
	}

	/// <summary>
	/// Null when the owner is not a GamePlayer, and Add then fails on the PlayerInfo access.
	/// </summary>
	GamePlayer Player { get { return Inst as GamePlayer; } }
}
