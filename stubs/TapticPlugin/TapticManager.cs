// Stand-in for the Taptic plugin: haptic feedback, printed as one line per call.
namespace TapticPlugin
{
	public enum ImpactFeedback
	{
		Medium
	}

	public static class TapticManager
	{
		public static void Impact(ImpactFeedback feedback)
		{
			System.Console.WriteLine("[haptic] " + feedback);
		}

		public static void Selection()
		{
			System.Console.WriteLine("[haptic] Selection");
		}
	}
}
