using UnityEngine;

/// <summary>
/// Counts StartTime seconds of frame time, advanced by its owner's Update calls; holds while the
/// game is paused. m_OnUpdate runs on each advancing Update, m_OnDone once when the time is up.
/// </summary>
public class Timer
{
	public delegate void OnDone();
	public delegate void OnUpdate();

	public OnDone m_OnDone;
	public OnUpdate m_OnUpdate;

	private float m_StartTime;
	private float m_ElapsedTime;
	private bool m_IsStarted;

	public Timer(float startTime)
	{
		m_StartTime = startTime;
	}

	public float StartTime
	{
		get { return m_StartTime; }
		set { m_StartTime = value; }
	}

	public bool IsStarted
	{
		get { return m_IsStarted; }
	}

	/// <summary>
	/// Part of StartTime elapsed, from 0 to 1.
	/// </summary>
	public float Ratio
	{
		get { return m_StartTime > 0f ? Mathf.Clamp01(m_ElapsedTime / m_StartTime) : 1f; }
	}

	public void Start()
	{
		m_ElapsedTime = 0f;
		m_IsStarted = true;
	}

	public void Stop()
	{
		m_IsStarted = false;
	}

	/// <summary>
	/// Counts again from zero, whether running or done.
	/// </summary>
	public void Restart()
	{
		Start();
	}

	public void Update()
	{
		if (!m_IsStarted || PauseManager.Instance.IsPaused)
		{
			return;
		}

		m_ElapsedTime += Time.deltaTime;
		if (m_OnUpdate != null)
		{
			m_OnUpdate();
		}

		// Stopped before the callback, so the callback may start the timer again.
		if (m_IsStarted && m_ElapsedTime >= m_StartTime)
		{
			m_IsStarted = false;
			if (m_OnDone != null)
			{
				m_OnDone();
			}
		}
	}
}
