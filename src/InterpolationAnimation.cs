using UnityEngine;

/// <summary>
/// Eased progress of an animation.
/// </summary>
public static class InterpolationAnimation
{
	public enum EaseInOutType
	{
		Linear,
		Quad,
	}

	/// <summary>
	/// Ratio from 0 to 1 of current between start and end, eased in and out.
	/// </summary>
	public static float GetInterpolationRatio(float start, float end, float current, EaseInOutType easeType)
	{
		float t = end > start ? Mathf.Clamp01((current - start) / (end - start)) : 1f;
		int power = (int)easeType + 1;
		if (t < 0.5f)
		{
			return Mathf.Pow(2f * t, power) / 2f;
		}
		return 1f - Mathf.Pow(2f - 2f * t, power) / 2f;
	}
}
