/*
 * A passive that reflects enemy hammers. While off cooldown and able to act, it rolls the trigger
 * chance each update. On success it sends the closest hostile Bullet_Hammer within range back,
 * hands it to this player's side and starts cooling.
 */
using UnityEngine;

public class Sk_PassiveNinja : SkillBase
{
	[Header("触发概率")]
	[SerializeField] private float _triggerChance = 0.35f;
	[Header("触发范围")]
	[SerializeField] private float _triggerRange = 2;

	private EntityManager.SEARCH_FILTER _searchFilter;

	/*-------------- override --------------*/
	private bool SearchFilter(Entity guy)
	{
		return Player.isHostile(guy) && guy is Bullet_Hammer;
	}

	public override void OnCreate()
	{
		_searchFilter = SearchFilter;
	}

	public override void OnUpdate()
	{
		// The roll happens every update, before the search, so the chance applies per update
		// rather than per incoming hammer.
		if (isCooling ||
			Player.isControllable() == false || 
			Player.isTouchable() == false ||
		    RandomEx.Rand01() > _triggerChance)
		{
			return;
		}

		var target = Singleton<EntityManager>.Instance.
			FindClosestInRange<Bullet>(Player.Position, _triggerRange, _searchFilter);
		if (target == null)
		{
			return;
		}

		var facing = -target.Velocity.normalized;
		target.RelationId = Player.ID;
		// Restarts the bullet's lifetime from now, so the reflected flight lasts a full FlyTime.
		target.Timeout = FrameTime.NextTick(target.FlyTime);
		target.Component<Locomotor>().Stop();
		target.Component<Locomotor>().MoveTowards(facing);
		(target as Bullet_Hammer).SetCamp(Player.Camp);
		var duration = Player.Animate.Duration("skill");
		Player.OnUsingSkill(duration, duration, SoundName, "skill", facing.x < 0, false);
		StartCooling();
	}
}
