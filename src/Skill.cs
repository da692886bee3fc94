/*
 * Holds at most one skill for each ESkillType of a GamePlayer, loading each from a Resources
 * prefab under Skill/ named by the player's properties. The dictionary serves lookups by type, and
 * the list drives per-frame OnUpdate, OnRender and OnEvent in the order skills were added. Cast
 * goes through GetIfReady, which checks Super energy, cooldown and the skill's own Try; only then
 * does it cast, start the cooldown and, for Super, empty the energy.
 */
using System.Collections.Generic;
using UnityEngine;

public class Skill : ComponentBase
{
	List<SkillBase> _skillList = new List<SkillBase>();
	Dictionary<ESkillType, SkillBase> _skillDic = new Dictionary<ESkillType, SkillBase>();

	/// <summary>
	/// Gives null when no prefab exists at the path; otherwise it instantiates the prefab and gives
	/// its SkillBase.
	/// </summary>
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
		var path = "Skill/";
		// Any other type leaves the path as just the folder prefix.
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
		// The owner is set before OnCreate, so setup can already reach the player.
		skill.Player = Player;
		skill.OnCreate();

		// Dictionary.Add throws on a type that is already present, so a type must be removed
		// before it is added again.
		_skillDic.Add(skillType, skill);
		_skillList.Add(skill);
	}
		
	public void Remove(ESkillType skillType)
	{
		var skill = Get(skillType);
		// Unity's bool conversion is false for null and for destroyed objects, so removing an
		// absent type does nothing.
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

		// Energy is zeroed only after a successful cast: a Super cast at full energy leaves 0, and
		// GetIfReady then refuses Super until the player reports full energy again.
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
			
		// Short-circuit order means Try runs only when the energy and cooldown checks pass.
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
	/// Null when the owning entity is not a GamePlayer.
	/// </summary>
	GamePlayer Player { get { return Inst as GamePlayer; } }
}
