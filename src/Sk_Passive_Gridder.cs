/*
 * A passive that stacks speed while the player keeps moving, at most one stack per trigger period
 * up to _maxLevel. Each stack adds a share of base speed and cuts stun resistance. At full stacks
 * it lifts 1 HP to 2 and swaps all run animations to skill_1.
 */
using UnityEngine;

public class Sk_Passive_Gridder : SkillBase
{
	[Header("最大叠加层数")]
	[SerializeField] private int _maxLevel = 5;
	[Header("触发周期 单位: 秒")]
	[SerializeField] private float _triggerDuration = 1f;
	[Header("加速增量 单位: 百分比(0.0f~1.0f)")]
	[SerializeField] private float _speedScaleIncre = 0.15f;
	[Header("昏迷抗性增量 单位: 百分比(0.0f~1.0f)")]
	[SerializeField] private float _stunResistanceIncre = 0.1f;

	private int _level;
	private int _nextUpdateTick;

	private string OrgAnimaName_RunSpeedUp;
	private string OrgAnimaName_RunSlowDown;
	private string OrgAnimaName_RunNormal;

	/*-------------- override --------------*/
	public override void OnCreate()
	{
		// Saved before any stack changes them, so OnEvent can restore them.
		OrgAnimaName_RunSpeedUp = Player.AnimaName_RunSpeedUp;
		OrgAnimaName_RunSlowDown = Player.AnimaName_RunSlowDown;
		OrgAnimaName_RunNormal = Player.AnimaName_RunNormal;
	}

	public override void OnUpdate()
	{
		if (_level < _maxLevel && 
			Player.CheckStatus(EEntityStatus.ChangeToSheep) == false &&
		    Player.isControllable() && Player.isMoving() && 
		    FrameTime.Tick > _nextUpdateTick)
		{
			_level += 1;
			_nextUpdateTick = FrameTime.NextTick(_triggerDuration);
			// Each stack adds a share of base speed, not current speed, so five stacks at 0.15
			// give +75%.
			Player.Speed += Player.Property.Speed * _speedScaleIncre;
			Player.StunResistance -= _stunResistanceIncre;
			// Clamped so stacking never drops resistance below EEntityNumeric.MinStunResistance.
			Player.StunResistance = Mathf.Max(Player.StunResistance, EEntityNumeric.MinStunResistance);

			if (_level == _maxLevel && Player.CurHp == 1)
			{
				Player.CurHp = 2;
			}

			if (_level == _maxLevel)
			{
				Player.AnimaName_RunSpeedUp = Player.AnimaName_RunSlowDown = Player.AnimaName_RunNormal = "skill_1";
			}
		}
	}
	
	/// <summary>
	/// Being touched or turned into a sheep resets all stacks and restores the base speed, the base
	/// stun resistance and the original run animations.
	/// </summary>
	public override void OnEvent(EEntityEvent eventType, object param)
	{
		var isTouched = eventType == EEntityEvent.Touched;
		var isChangeToSheep = eventType == EEntityEvent.ChangeToSheepBegin;
		if (isTouched || isChangeToSheep)
		{
			Player.Speed = Player.Property.Speed;
			Player.StunResistance = Player.Property.StunResistance;
			// _nextUpdateTick is kept, so a fresh stack still waits for the previously scheduled
			// tick.
			_level = 0;

			// Only the sheep case forces HP to 1; a touch leaves HP as it is.
			if (isChangeToSheep)
				Player.CurHp = 1;

			Player.AnimaName_RunSpeedUp = OrgAnimaName_RunSpeedUp;
			Player.AnimaName_RunSlowDown = OrgAnimaName_RunSlowDown;
			Player.AnimaName_RunNormal = OrgAnimaName_RunNormal;
		    // Replays the normal run so the skill_1 animation set at full stacks stops right away.
		    Player.PlayAnimation(OrgAnimaName_RunNormal, true);
		}
	}
}
