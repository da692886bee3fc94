/*
 * A super skill that roots the player and, for _duration seconds, turns hostile players within
 * _range into sheep. Cast adds NoMove, plays the camp's effect and sound, and wraps checkEnemy in
 * a Routine. OnUpdate steps that routine, and once it reports the end, finish removes NoMove. Bots
 * cast it only when at least two hostile, touchable players are in view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Sk_Super_Xiaobai : SkillBase
{
	/// <summary>
	/// Counts its own calls: keepWaiting turns false after targetTick calls. Until then, each call
	/// either resets the frequency counter or turns the enemies in range into sheep.
	/// </summary>
	public class CastToEnemy : CustomYieldInstruction
	{
		private float _targetTick, _curTick, _fqcTick;
		private Sk_Super_Xiaobai _caster;
		private EntityManager.SEARCH_FILTER _searchFilter;

		public CastToEnemy(float targetTick, Sk_Super_Xiaobai caster)
		{
			_targetTick = targetTick;
			_caster = caster;
			_curTick = 0;
			_fqcTick = 0;
			_searchFilter = SearchFilter;
		}

		private bool SearchFilter(Entity guy)
		{
			return _caster.Player.isHostile(guy);
		}
		
		public override bool keepWaiting
		{
			get
			{
				// For example, 3 s at 30 LFPS gives a targetTick of 90, so the 90th call ends the
				// wait.
				_curTick++;
				if (_curTick >= _targetTick)
					return false;

				_fqcTick++;
				// On the call where the counter reaches ToTick(CastFrequency), it resets and the
				// search is skipped; every other call searches.
				if (_fqcTick >= FrameTime.ToTick(_caster.CastFrequency)) 
				{
					_fqcTick = 0;
					return true;
				}

				var enemies = Singleton<EntityManager>.Instance
					.FindAllInRange<GamePlayer>(_caster.Player.Position, _caster.Range, _searchFilter);

				for (var i = 0; i < enemies.Count; ++i) 
				{
					var target = enemies[i];
					if (target.isTouchable() == false)
					{
						continue;
					}

					// Already-sheeped targets are skipped, so the buff and effect are not applied
					// again.
					if (target.CheckStatus(EEntityStatus.ChangeToSheep))
					{
						continue;
					}
					target.AddBuff("ChangeToSheep");
					Singleton<ParticleManager>.Instance.PlayParticleFx("fx_bianyangtaget", 1f, target.Trans.position);
				}
				
				return true;
			}
		}
	}

	[Header("影响范围")]
	[SerializeField] private int _range;
	[Header("持续多少秒")]
	[SerializeField] private float _duration;
	[Header("多少秒更新一次")]
	[SerializeField] private float _castFrequency;
	private Routine _routine;

	private EntityManager.SEARCH_FILTER _searchFilter;

	/*-------------- property --------------*/
	public int Range
	{
		get { return _range; }
	}

	public float CastFrequency
	{
		get { return _castFrequency; }
	}

	/*-------------- implement --------------*/
	private bool SearchFilter(Entity guy)
	{
		return Player.isHostile(guy) && (guy as GamePlayer).isTouchable();
	}

	/*-------------- override --------------*/
	public override void OnCreate()
	{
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
		base.Cast(param);
		if (Player.Camp == EGameCamp.A)
			Singleton<ParticleManager>.Instance.PlayParticleFx("fx_bianyang_A", 2.5f, Player.Trans.position);
		else
			Singleton<ParticleManager>.Instance.PlayParticleFx("fx_bianyang_B", 2.5f, Player.Trans.position);

		SingletonUnity<SoundManager>.Instance.PlaySound("bianyang");

		Player.AddStatus(EEntityStatus.NoMove);
		// The animation lock matches the effect duration.
		Player.OnUsingSkill(_duration, _duration, SoundName, "skill_1", false, true);
		_routine = Routine.Create(checkEnemy());
	}

	public override void OnUpdate()
	{
		base.OnUpdate();
		if (_routine != null)
		{
			if (_routine.MoveNext() == false)
			{
		 		finish();
			}
		}
	}

	private IEnumerator checkEnemy()
	{
		yield return new CastToEnemy(FrameTime.ToTick(_duration), this);
	}

	private void finish()
	{
		Player.RemoveStatus(EEntityStatus.NoMove);
		_routine = null; 
	}
}
