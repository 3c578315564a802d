using System;
using System.Collections.Generic;

namespace TelraTia.AgeGates
{
	/// <summary>
	/// Opens the age gate popup; Succeeded runs once it is answered right and has closed.
	/// </summary>
	public class AgeGateBuilder
	{
		private const string AGE_GATE_ACTION = "GO_TO_AGE_GATE";

		/// <summary>
		/// Also warns that the player is about to leave the app.
		/// </summary>
		public bool ShowLeavingAgeGate { get; set; }

		public event Action Succeeded;

		public void ShowAgeGate()
		{
			Action succeeded = () =>
			{
				if (Succeeded != null)
				{
					Succeeded();
				}
			};
			Dictionary<string, object> parameters = new Dictionary<string, object>()
			{
				{ AgeGate.SHOW_LEAVING_KEY, ShowLeavingAgeGate },
				{ AgeGate.SUCCEEDED_KEY, succeeded }
			};
			FlowManager.Instance.TriggerAction(AGE_GATE_ACTION, parameters);
		}
	}
}
