/// <summary>
/// Names of the inactivity timers, usable wherever a timer name string is expected.
/// </summary>
public sealed class InactivityTimerName
{
	/// <summary>
	/// Each value's string is the constant's own name, so NAIL converts to "NAIL".
	/// </summary>
	public static readonly InactivityTimerName MAIN_MENU_CHOOSE_ACTIVITY_PROMPT_VO = new InactivityTimerName("MAIN_MENU_CHOOSE_ACTIVITY_PROMPT_VO");
	public static readonly InactivityTimerName NAIL = new InactivityTimerName("NAIL");
	public static readonly InactivityTimerName NEXT_BUTTON = new InactivityTimerName("NEXT_BUTTON");
	public static readonly InactivityTimerName VO_NAIL = new InactivityTimerName("VO_NAIL");

	private readonly string m_Name;

	/// <summary>
	/// Private, so these four values are the only ones that exist.
	/// </summary>
	private InactivityTimerName(string name)
	{
		m_Name = name;
	}

	/// <summary>
	/// Lets a value go wherever a string is expected; a null reference throws
	/// NullReferenceException here.
	/// </summary>
	public static implicit operator string(InactivityTimerName timerName)
	{
		return timerName.m_Name;
	}

	public override string ToString()
	{
		return m_Name;
	}
}
