/*
 * Forwards impact and selection feedback calls unchanged to TapticManager.
 */
using TapticPlugin;

public static class VibrationManager
{
	public static void Impact(ImpactFeedback feedback)
	{
		TapticManager.Impact(feedback);
	}

	public static void Selection()
	{
		TapticManager.Selection();
	}
}
