/*
 * A passive that cuts RebirthSpeed once at creation; a value of 0.2 multiplies it by 0.8.
 */
using UnityEngine;

public class Sk_Passive_Huangdou : SkillBase
{
	[Header("复活加快的百分比")]
	[Range(0f, 1f)]
	[SerializeField] private float _reliveTimeIncProbability;

	/*-------------- override --------------*/
	public override void OnCreate()
	{
		base.OnCreate();
		Player.RebirthSpeed *= 1 - _reliveTimeIncProbability;
	}
}
