/*
 * A super skill that summons a ThunderCloud for _cloudLifeTime seconds. The cloud explodes with an
 * effect and a sound when its time is up or the player dies. Recasting first removes the old cloud
 * without the explosion.
 */
using UnityEngine;

public class Sk_Super_Thor : SkillBase
{
	[Header("雷云生存时长")]
	[SerializeField] private float _cloudLifeTime = 10f;

	private ThunderCloud _cloud;
	private int _destroyCloudDelayTick;

	/*-------------- override --------------*/
	public override void Cast(object param)
	{
		if (_cloud != null)
			_cloud.MarkDestroy();

		var duration = Player.Animate.Duration("skill_1");
		Player.OnUsingSkill(duration, duration, SoundName, "skill_1");

		_cloud = ThunderCloud.Create(Player);
		Singleton<EntityManager>.Instance.Add(_cloud);
		_destroyCloudDelayTick = FrameTime.NextTick(_cloudLifeTime);
	}

	public override void OnUpdate()
	{
		if (_cloud != null)
		{
			// Uses >= so the cloud still ends even if the exact tick is skipped.
			if (Player.CheckStatus(EEntityStatus.Dead) || 
				FrameTime.Tick >= _destroyCloudDelayTick)
			{
				Singleton<ParticleManager>.Instance.PlaySpineFx("fx_boom", "zhadan", 0.5f, _cloud.Trans.position);
				SingletonUnity<SoundManager>.Instance.PlaySound("mineboom", _cloud.Trans.position);
				_cloud.MarkDestroy();
				_cloud = null;
			}
		}
	}
}
