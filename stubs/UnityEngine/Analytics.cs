// Stand-in for UnityEngine.Analytics: level events, printed as one line each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult
	{
		Ok
	}

	public static class AnalyticsEvent
	{
		public static AnalyticsResult LevelStart(string levelName, IDictionary<string, object> eventData = null) => Print("LevelStart", levelName, eventData);

		public static AnalyticsResult LevelQuit(string levelName, IDictionary<string, object> eventData = null) => Print("LevelQuit", levelName, eventData);

		/// <summary>
		/// Prints a line and always returns Ok; Unity sends the event to its Analytics service and
		/// can return errors.
		/// </summary>
		private static AnalyticsResult Print(string eventName, string levelName, IDictionary<string, object> eventData)
		{
			var line = new StringBuilder("[analytics] ").Append(eventName).Append(' ').Append(levelName);
			if (eventData != null)
			{
				foreach (KeyValuePair<string, object> pair in eventData)
				{
					string value = pair.Value is float || pair.Value is double
						? Convert.ToDouble(pair.Value).ToString("0.0", CultureInfo.InvariantCulture)
						: Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
					line.Append(' ').Append(pair.Key).Append('=').Append(value);
				}
			}
			Console.WriteLine(line);
			return AnalyticsResult.Ok;
		}
	}
}
