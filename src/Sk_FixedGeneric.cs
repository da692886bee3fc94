/*
 * A skill that fires one bullet of the configured prefab. It aims at the nearest hostile,
 * non-stealthed player within 12 units, or along the player's facing if there is none. Speed and
 * stun bonuses are added to base values of 1 and 1.5 seconds.
 */
using UnityEngine;

public class Sk_FixedGeneric : SkillBase
{
	[Header("子弹prefab")]
	[SerializeField] private string _bulletPrefab = "Hammer";
	[Header("子弹致晕时长增量 单位: 秒")]
	[SerializeField] private float _leadStuntimeIncre;
	[Header("子弹飞行速度百分比增量")]
	[SerializeField] private float _speedScaleIncre;
	[Header("动作名")]
	[SerializeField] private string _actionName = "born";

	private EntityManager.SEARCH_FILTER _searchFilter;

	/*-------------- implement --------------*/
	private bool SearchFilter(Entity guy)
	{
		return Player.isHostile(guy) && guy.CheckStatus(EEntityStatus.Stealth) == false;
	}

	/*-------------- override --------------*/
	public override void OnCreate()
	{
		// Cached once here and read by Cast, so OnCreate must run first.
		_searchFilter = SearchFilter;
	}

	public override void Cast(object param)
	{
		var enemy = Singleton<EntityManager>.Instance.FindClosestInRange<GamePlayer>(Player.Position, 12, _searchFilter);
		var facing = Player.Facing;
		if (enemy)
		{
			facing = (enemy.Position - Player.Position).normalized;
		}

		var bullet = SingletonUnity<GameCore>.Instance.AddBullet(_bulletPrefab, Player);
		bullet.SpeedScale = 1f + _speedScaleIncre;
		bullet.LeadStunTime = 1.5f + _leadStuntimeIncre;
		bullet.Component<Locomotor>().MoveTowards(facing);

		// Locks the player for 0.3 s and passes whether the shot goes left.
		Player.OnUsingSkill(0.3f, 0.3f, SoundName, _actionName, facing.x < 0, false);
	}
}
