/*
 * Holds one event's name and its string parameters until it is logged. GetParameters returns the
 * live dictionary rather than a copy, so changes made through it change the event.
 */
using System.Collections.Generic;

namespace TelraTia.Telemetry
{
	/// <summary>
	/// One analytics event: its name and its parameters.
	/// </summary>
	public class TelemetryEvent
	{
		private readonly Dictionary<string, string> m_Parameters = new Dictionary<string, string>();

		public TelemetryEvent(string eventName)
		{
			EventName = eventName;
		}

		public string EventName { get; private set; }

		public Dictionary<string, string> GetParameters
		{
			get { return m_Parameters; }
		}

		public void AddParameter(string key, string value)
		{
			// Indexer assignment, so a repeated key replaces its earlier value instead of
			// throwing.
			m_Parameters[key] = value;
		}

		public void ClearParameters()
		{
			m_Parameters.Clear();
		}
	}
}
