// Stand-in for the analytics SDK that the telemetry wrapper reports to: keeps every event for tests and prints it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Analytics
{
	public sealed record AnalyticsEvent(string Name, Dictionary<string, string> Parameters);

	public static class AnalyticsService
	{
		/// <summary>Every event logged, oldest first; tests read and clear it.</summary>
		public static readonly List<AnalyticsEvent> Events = new List<AnalyticsEvent>();

		public static void LogEvent(string eventName, IDictionary<string, string> parameters)
		{
			var copy = new Dictionary<string, string>(parameters);
			Events.Add(new AnalyticsEvent(eventName, copy));
			EngineHost.Print("[analytics] " + eventName + string.Concat(copy.Select(p => " " + p.Key + "=" + p.Value)));
		}
	}
}
