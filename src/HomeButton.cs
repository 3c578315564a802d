/*
 * Unfolds a home button into OK and Cancel buttons. Firing it restarts the timer, enables those
 * two buttons and disables itself, and Update then slides each one out from its base position by
 * its offset over the animation duration. Base positions are stored relative to the home button,
 * so the slide follows the home button if it moves.
 */
using UnityEngine;

public class HomeButton : UIButton
{
	//Objects
	public UIButton m_OkButton;
	public CancelButton m_CancelButton;
	public HomeButton m_HomeButton;

	//Positioning
	public float m_AnimationDuration = 1f;
	public Vector3 m_OkButtonOffset = new Vector3(110.0f, 0.0f, 0.0f);
	public Vector3 m_CancelButtonOffset = new Vector3(0.0f, -110.0f, 0.0f);

	/// <summary>
	/// Starting at float.MaxValue keeps Update from animating until a fire resets the timer to
	/// zero.
	/// </summary>
	private float m_ElapsedTime = float.MaxValue;
	protected Vector3 m_OkButtonBasePosition = Vector3.zero;
	protected Vector3 m_CancelButtonBasePosition = Vector3.zero;
	
	//Properties
	public float ElapsedTime
	{
		get { return m_ElapsedTime; }
		set { m_ElapsedTime = value; }
	}
	
	public Vector3 OkButtonBasePosition
	{
		get { return m_OkButtonBasePosition; }
	}
	
	public Vector3 CancelButtonBasePosition
	{
		get { return m_CancelButtonBasePosition; }
	}
	
	protected override void Awake()
	{
		// Save off the base positions of the buttons, relative to the base home button.
	    base.Awake();
		
		m_OkButtonBasePosition = m_OkButton.gameObject.transform.position - m_HomeButton.transform.position;
		m_CancelButtonBasePosition = m_CancelButton.gameObject.transform.position - m_HomeButton.transform.position;
		
		// On these screen ratios both offsets grow by a quarter, e.g. the default 110 becomes
		// 137.5.
		switch (GenericFunctions.ScreenRatio())
		{
			case GameEnums.eScreenRatio.iPhone_16_9:
			case GameEnums.eScreenRatio.iPhone_3_2:
				m_OkButtonOffset *= 1.25f;
				m_CancelButtonOffset *= 1.25f;
				break;	
		}
	}
	
	public virtual void Update()
	{
		if(PauseManager.Instance.IsPaused)
		{
			return;
		}

		if(m_ElapsedTime < m_AnimationDuration)
		{
			m_ElapsedTime += Time.deltaTime;
			
			float ratio = GetRatio();
			
			//Find smaller interpolated positions to prevent overlapping in our non-centered uis
			m_OkButton.transform.position = Vector3.Lerp(m_HomeButton.transform.position + OkButtonBasePosition, 
				m_HomeButton.transform.position + OkButtonBasePosition + m_OkButtonOffset, ratio);
			m_CancelButton.transform.position = Vector3.Lerp(m_HomeButton.transform.position + CancelButtonBasePosition, 
				m_HomeButton.transform.position + CancelButtonBasePosition + m_CancelButtonOffset, ratio);
		}	
	}

	public float GetRatio()
	{
		// A zero or negative duration gives 1, so the slide finishes at once. Otherwise, e.g.,
		// 0.25 s elapsed of a 1 s duration gives 0.25, and any time past the end is clamped to 1.
		return Mathf.Clamp01(m_AnimationDuration <= 0 ? 1f : m_ElapsedTime / m_AnimationDuration); 		
	}

	public override void OnButtonFire()
	{	
		base.OnButtonFire();
		
		//Reset timer
		m_ElapsedTime = 0;
		
		//Display the home button animate
		m_OkButton.m_IsEnabled = true;
		m_CancelButton.m_IsEnabled = true;
		m_HomeButton.m_IsEnabled = false;
	}
}
