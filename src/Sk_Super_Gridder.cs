/*
 * A super skill that holds a pose and then throws four Rugby bullets outward from the player in a
 * cross. Bots cast it only when at least two hostile, touchable players are in view. Those players
 * must stand within 1 unit of the player's row or column, the lines the cross covers.
 */
using UnityEngine;

public class Sk_Super_Gridder : SkillBase
{
	private int _attackDelayTick;
	private EntityManager.SEARCH_FILTER _searchFilter;

	/*-------------- implement --------------*/
	private bool SearchFilter(Entity guy)
	{
		if (Player.isHostile(guy) && (guy as GamePlayer).isTouchable())
		{
			var dx = Mathf.Abs(guy.Position.x - Player.Position.x);
			var dy = Mathf.Abs(guy.Position.y - Player.Position.y);
			return dx < 1 || dy < 1;
		}
		return false;
	}

	/*-------------- override --------------*/
	public override void OnCreate()
	{
		_attackDelayTick = int.MaxValue;
		_searchFilter = SearchFilter;
	}

	public override bool Try(object param)
	{
		if (Player.PlayerInfo.isHuman)
			return true;

		return Singleton<EntityManager>.Instance
			.CountInRange<GamePlayer>(Player.Position, Player.ViewDistance, _searchFilter) >= 2;
	}

	public override void Cast(object param)
	{
		var duration = Player.Animate.Duration("skill_pose");
		Player.OnUsingSkill(duration, duration, SoundName, "skill_pose", false, true);
		_attackDelayTick = FrameTime.NextTick(duration);
	}

	public override void OnUpdate()
	{
		if (FrameTime.Tick == _attackDelayTick)
		{
			_attackDelayTick = int.MaxValue;
			float duration = 1f;
			// Rotations of 0, 90, 180 and 270 degrees send the bullets along +x, +y, -x and -y.
			for (var i = 0; i < 4; ++i)
			{
				var bullet = SingletonUnity<GameCore>.Instance.AddBullet("Rugby", Player);
				bullet.SetPosition(Player.Position);
				bullet.Trans.rotation = Quaternion.Euler(0, 0, i * 90);
				bullet.Component<Locomotor>().MoveTowards(bullet.Trans.right);
				duration = bullet.FlyTime;
			}

			// The follow-up pose lasts as long as a bullet flies.
			Player.OnUsingSkill(duration, duration, SoundName, "skill_pose_1", false, true);

			// Shakes the camera only for the master player.
			if (Player.isMaster) 
				SingletonUnity<CameraCore>.Instance.Shake(1f, 0.1f);
		}
	}
}
