/// <summary>
/// Game tuning values held as static fields on structs and read by name without an instance; none
/// are readonly, so any code can change them at runtime.
/// </summary>
public struct ENoControlDur
{
	public static float Generic = 0.5f;    //眩晕时长
}

public struct EEntityNumeric
{
	public static float MaxSpeedScale = 1.5f;   //对象最大缩放
	public static float MinSpeedScale = 0.7f;   //对象最小缩放
	public static float MinStunResistance = 0.3f;   //对象眩晕抗性最小系数
	public static float RescureCooling = 5f;    //对象解放队友冷却计时
	public static float PlayerSpawnDuration = 3.0f; //对象出生时间
	public static float PlayerSpawnDurationIncre = 1.0f;    //对象出生时间增长值
	public static float MaxPlayerSpawnDuration = 8.0f;  //对象出生时间上限值
	public static float SecondaryTouchDelay = 0.1f; //减震碰撞值（决定碰撞撞多久才会触发震动反弹效果）
}

/// <summary>
/// Skill.Cast sets a player's SuperSkillEnergy to 0 after a Super cast, and GetIfReady allows Super
/// only when the player reports full energy.
/// </summary>
public struct ESuperSkillEnergy
{
	public static int Max = 100;
	public static int InitialValue = 100;
	public static int Incre_OccupySucceed = 7;
	public static int Incre_Kill = 7;
	public static int Incre_BeKilled = 12;
	public static int Incre_Attack = 2;
	public static int Incre_GetItem = 3;
}
