/*
 * Runs a two-phase fade on the renderer's material. After Restart, alpha follows the timer ratio
 * upward over the pre-fade time; observers are then notified, and it fades down over the post-fade
 * time before the object deactivates.
 */
using UnityEngine;

public class PayoffFlash : SubjectObserver
{
	public float m_PreFadeTime;
	public float m_PostFadeTime;
	
	private Color m_Color;
	private Timer m_Timer;
	private bool m_PreFlashState;
	
	protected void Awake()
	{
		m_Timer = new Timer(m_PreFadeTime);
		m_Timer.m_OnDone += OnTimerDone;
		m_Timer.m_OnUpdate += OnTimerUpdate;
	}
	
	public void Update()
	{
		m_Timer.Update();
	}
	
	public void Restart()
	{
		//Reset timer
		m_PreFlashState = true;
		m_Timer.StartTime = m_PreFadeTime;
		m_Timer.Start();
	}
	
	private void OnTimerDone()
	{
		if(m_PreFlashState)
		{
			m_PreFlashState = false;
			// The timer is stopped and restarted with the post-fade time, so the second phase
			// reuses the same callbacks.
			m_Timer.Stop();
			m_Timer.StartTime = m_PostFadeTime;
			m_Timer.Start();
			NotifyObservers(null);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
	
	private void OnTimerUpdate()
	{
		if(m_PreFlashState)
		{
			SetAlpha(m_Timer.Ratio);
		}
		else
		{
			SetAlpha(1.0f - m_Timer.Ratio);
		}
	}
	
	private void SetAlpha(float a)
	{
		m_Color = gameObject.GetComponent<Renderer>().material.color;
		m_Color.a = a;
		gameObject.GetComponent<Renderer>().material.color = m_Color;
	}
}
