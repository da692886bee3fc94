/*
 * A super skill that sets the player's HP to a fixed value and switches running to run_forskill.
 * Each update grows the body with the extra HP. It restores the saved run animations once HP is
 * back to 1.
 */
using UnityEngine;

public class Sk_Super_Huangdou : SkillBase
{
	[Header("覆盖血量")]
	[SerializeField] private int _overrideHp;
	[Header("缩放")]
	[SerializeField] private float _bodyScale;

	private string OrgAnimaName_RunSpeedUp;
	private string OrgAnimaName_RunSlowDown;
	private string OrgAnimaName_RunNormal;
	
	/*-------------- override --------------*/
	public override void OnCreate()
	{
		OrgAnimaName_RunSpeedUp = Player.AnimaName_RunSpeedUp;
		OrgAnimaName_RunSlowDown = Player.AnimaName_RunSlowDown;
		OrgAnimaName_RunNormal = Player.AnimaName_RunNormal;
	}

	public override void Cast(object param)
	{
		base.Cast(param);
		Player.CurHp = _overrideHp;
		Player.PlaySound(SoundName);

		var duration = Player.Animate.Duration("skill_1");
		Player.OnUsingSkill(duration, duration, SoundName, "skill_1");

		Player.AnimaName_RunSpeedUp = Player.AnimaName_RunSlowDown = Player.AnimaName_RunNormal = "run_forskill";
	}

	public override void OnUpdate()
	{
		base.OnUpdate();
		// Scale is 1 plus _bodyScale per HP above 1, so HP 4 with 0.2 gives 1.6 and HP 1 or less
		// gives 1.
		var scale = (1.0f + Mathf.Max(Player.CurHp - 1, 0) * _bodyScale) * Vector3.one; 
		Player.Trans.localScale = scale;

		if (Player.CurHp == 1)
		{
			Player.AnimaName_RunSpeedUp = OrgAnimaName_RunSpeedUp;
			Player.AnimaName_RunSlowDown = OrgAnimaName_RunSlowDown;
			Player.AnimaName_RunNormal = OrgAnimaName_RunNormal;
		}
	}
}
