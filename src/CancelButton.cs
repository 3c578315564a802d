/*
 * Reverses the home-button menu. When fired, it logs a tap with its result text and the game mode,
 * restarts its own inherited timer, disables the OK and Cancel buttons and re-enables the home
 * button. Its Update then slides both buttons from their offset positions back to their base
 * positions.
 */
using UnityEngine;

public class CancelButton : HomeButton
{
	protected string m_TelemetryResult;
	
	protected override void Awake()
	{
		base.Awake();
		
		// Subclasses overwrite this after calling base.Awake, so OkButton reports its own result
		// through the same telemetry call.
		m_TelemetryResult = "Cancel";
	}
	
	public override void Update()
	{	
		if (PauseManager.Instance.IsPaused)
		{
			return;
		}

		if (ElapsedTime < m_AnimationDuration)
		{	
			ElapsedTime += Time.deltaTime;
			
			float ratio = GetRatio();
			
			//Find smaller interpolated positions to prevent overlapping in our non-centered uis
			m_OkButton.transform.position = Vector3.Lerp(m_HomeButton.transform.position + m_HomeButton.OkButtonBasePosition + m_HomeButton.m_OkButtonOffset, 
				m_HomeButton.transform.position + m_HomeButton.OkButtonBasePosition, ratio);
				
			m_CancelButton.transform.position = Vector3.Lerp(m_HomeButton.transform.position + m_HomeButton.CancelButtonBasePosition + m_HomeButton.m_CancelButtonOffset, 
				m_HomeButton.transform.position + m_HomeButton.CancelButtonBasePosition, ratio);
		}
	}
	
	public override void OnButtonFire()
	{	
		base.OnButtonFire();
		
		Telemetry.MainMenuHome_Button_Tap(m_TelemetryResult, PersistantObjectManager.Instance.GameMode.ToString());
		
		//Reset timer
		ElapsedTime = 0;
		
		//Display the home button animate
		m_OkButton.m_IsEnabled = false;
		m_CancelButton.m_IsEnabled = false;
		m_HomeButton.m_IsEnabled = true;
	}
}
