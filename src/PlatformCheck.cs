using UnityEngine;

/// <summary>
/// Screen shape checks by the ratio of the long side to the short one.
/// </summary>
public static class PlatformCheck
{
	private const float TABLET_MAX_RATIO = 1.5f;
	private const float NOTCH_MIN_RATIO = 2.0f;

	public static bool IsTablet
	{
		get { return GetScreenRatio() < TABLET_MAX_RATIO; }
	}

	public static bool HasCameraNotch
	{
		get { return GetScreenRatio() > NOTCH_MIN_RATIO; }
	}

	private static float GetScreenRatio()
	{
		float longSide = Mathf.Max(Screen.width, Screen.height);
		float shortSide = Mathf.Max(1, Mathf.Min(Screen.width, Screen.height));
		return longSide / shortSide;
	}
}
