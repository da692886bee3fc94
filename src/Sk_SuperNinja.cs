/*
 * A super skill that summons a shadow ally. Cast plays skill_1 and schedules the spawn for when it
 * ends. OnUpdate then adds a copy of the player with a random character, the same camp and no
 * passive or super skill. The shadow is removed when it dies or when a Finish event arrives, and
 * recasting replaces it.
 */
using UnityEngine;

public class Sk_SuperNinja : SkillBase
{
	private GamePlayer _shadow;
	private int _createShadowDelayTick = int.MaxValue;

	/*-------------- override --------------*/
	public override void Cast(object param)
	{
		if (_shadow != null)
			DestroyShadow(true, true);

		var duration = Player.Animate.Duration("skill_1");
		Player.OnUsingSkill(duration, duration, SoundName, "skill_1", false, false);
		_createShadowDelayTick = FrameTime.NextTick(duration);
	}

	public override void OnUpdate()
	{
		// An exact match, so OnUpdate must run on every tick; int.MaxValue means nothing is
		// pending.
		if (FrameTime.Tick == _createShadowDelayTick)
		{
			_createShadowDelayTick = int.MaxValue;

			var info = Player.PlayerInfo.Clone();
			info.character = AI.Character.RandomOne();
			_shadow = SingletonUnity<GameCore>.Instance.AddPlayer(Player.Camp, info, Player.Position);
			_shadow.OnUsingSkill(0.633f, 0.633f, null, "born", Player.Facing.x > 0);
			_shadow.RelationId = Player.ID;
			_shadow.Skill.Remove(ESkillType.Passive);
			_shadow.Skill.Remove(ESkillType.Super);
			_shadow.Locomotor.Impact(Player.Facing * 5, true);
		}

		if (_shadow != null && _shadow.CheckStatus(EEntityStatus.Dead))
		{
			// The shadow is already dead, so only the death broadcast is sent and OnDeath is not
			// called.
			DestroyShadow(true, false);
		}
	}

	public override void OnEvent(EEntityEvent eventType, object param)
	{
		if (eventType == EEntityEvent.Finish && _shadow != null)
		{
			DestroyShadow(false, true);
		}
	}

	private void DestroyShadow(bool notify, bool triggerDeath)
	{
		if (notify)
			Singleton<EntityManager>.Instance.Broadcast<GamePlayer>(EEntityEvent.Death, _shadow);

		if (triggerDeath) 
			_shadow.OnDeath(Entity.NextInstanceID);

		_shadow.MarkDestroy();
		_shadow = null;
	}
}
