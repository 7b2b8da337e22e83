using UnityEngine;

public static class UtilityFunctions
{
	/// <summary>
	/// Maps OldValue from the range OldMin..OldMax onto NewMin..NewMax (not clamped).
	/// </summary>
	public static float scale (float OldMin, float OldMax, float NewMin, float NewMax, float OldValue)
	{
		return (OldValue - OldMin) * (NewMax - NewMin) / (OldMax - OldMin) + NewMin;
	}

	/// <summary>
	/// Signed angle per axis, in -180..180, to turn from the first rotation to the second.
	/// </summary>
	public static Vector3 EulerAnglesBetween (Quaternion from, Quaternion to)
	{
		Vector3 a = from.eulerAngles;
		Vector3 b = to.eulerAngles;
		return new Vector3 (SignedAngle (a.x, b.x), SignedAngle (a.y, b.y), SignedAngle (a.z, b.z));
	}

	static float SignedAngle (float from, float to)
	{
		float delta = (to - from) % 360f;
		if (delta > 180f) {
			delta -= 360f;
		} else if (delta < -180f) {
			delta += 360f;
		}
		return delta;
	}
}
