/// <summary>
/// The game's pause state; timers, inactivity checks and animations that ask it hold while paused.
/// </summary>
public class PauseManager : SingletonComponent<PauseManager>
{
	private bool m_IsPaused;

	public bool IsPaused
	{
		get { return m_IsPaused; }
	}

	public void Pause()
	{
		m_IsPaused = true;
	}

	public void Resume()
	{
		m_IsPaused = false;
	}
}
