using System.Collections.Generic;
using Analytics;
using TelraTia.Telemetry;

/// <summary>
/// The game's one door to the analytics service.
/// </summary>
public class LandanoTelemetryWrapper : Singleton<LandanoTelemetryWrapper>
{
	public void LogEvent(TelemetryEvent telemetryEvent)
	{
		AnalyticsService.LogEvent(telemetryEvent.EventName, telemetryEvent.GetParameters);
	}

	/// <summary>
	/// Diagnostics, such as a caught exception, sent as an event of their own.
	/// </summary>
	public static void LogDebug(string eventName, Dictionary<string, string> data)
	{
		TelemetryEvent telemetryEvent = new TelemetryEvent(eventName);
		foreach (KeyValuePair<string, string> entry in data)
		{
			telemetryEvent.AddParameter(entry.Key, entry.Value);
		}
		Instance.LogEvent(telemetryEvent);
	}
}
