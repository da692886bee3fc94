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
