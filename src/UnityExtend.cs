using UnityEngine;

public static class UnityExtend
{
	/// <summary>
	/// Drops z, keeping only x and y.
	/// </summary>
	public static Vector2 ToVector2(this Vector3 v)
	{
		return new Vector2(v.x, v.y);
	}
}

public static class SpineExtend
{
	/// <summary>
	/// Destroys the object that carries the animation component.
	/// </summary>
	public static void Destroy(this Spine.Unity.IAnimationStateComponent sa)
	{
		Object.Destroy(((Component)sa).gameObject);
	}
}
