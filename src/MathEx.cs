using UnityEngine;

public static class MathEx
{
	/// <summary>
	/// True when the point lies within radius of center on the XZ plane; a tolerance shrinks the
	/// circle by that much.
	/// </summary>
	public static bool IsInsideCircle(Vector3 point, float radius, Vector3 center, float tolerance = 0)
	{
		var offset = new Vector2(point.x - center.x, point.z - center.z);
		return offset.magnitude <= radius - tolerance;
	}
}
