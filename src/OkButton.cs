using UnityEngine;

/// <summary>
/// Confirms leaving for the main menu. base.OnButtonFire also starts the collapse and logs
/// "Succeed".
/// </summary>
public class OkButton : CancelButton
{	

	protected override void Awake()
	{
		base.Awake();
		m_TelemetryResult = "Succeed";
	}	
	
	public override void OnButtonFire()
	{
		base.OnButtonFire();
		
		if (PersistantObjectManager.Instance.GameMode == GameEnums.eActivityId.MATCH_THIS)
		{
			Telemetry.MatchThismatchthis_Timer_End();
			GenericFunctions.TelemetryInvoke("MatchThismatchthis_Challenge" + ChallengeManager.Instance.CurrentMatchThisChallengeNumber + "_Timer_End");
		}
		else
		{
			Telemetry.FreeStylefreestyle_Timer_End();
		}
		
		GenericFunctions.GoToMainMenu();
		
		//Hide the buttons to prevent any unwanted click callbacks
		m_OkButton.m_IsEnabled = false;
		m_CancelButton.m_IsEnabled = false;
		// All three are disabled after navigation, undoing the home button enable done by
		// CancelButton.
		m_HomeButton.m_IsEnabled = false; //This is to prevent this object from calling ButtonFire more than once.
	}
}
