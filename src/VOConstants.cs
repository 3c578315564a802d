using System.Collections.Generic;

/// <summary>
/// Voice-over keys: a line's clip is loaded from VO_FOLDER + key. Holds the sequences the views
/// play and the lines they play once per session.
/// </summary>
public static class VOConstants
{
	public const string VO_FOLDER = "Audio/VO/";

	public static readonly string[] Challenge_AllGood_FeedbackAll = { "Challenge_AllGood_Feedback01", "Challenge_AllGood_Feedback02", "Challenge_AllGood_Feedback03" };
	public static readonly string[] Store_WelcomeAll = { "Store_Welcome01", "Store_Welcome02" };
	public static readonly string[] Mainmenu_AllExplanations = { "MainMenu_Explanation01", "MainMenu_Explanation02" };
	public static readonly string[] DesignFlow_NailView_PolishPhase_InstructionsAll = { "DesignFlow_NailView_PolishPhase_Instructions02", "DesignFlow_NailView_PolishPhase_Instructions03" };
	public static readonly string[] MatchThis_PolishInactivitySequence = { "MatchThis_TrayReminder", "DesignFlow_NailView_PolishPhase_Instructions02" };

	/// <summary>
	/// Lines the views play at most once per session.
	/// </summary>
	public static readonly string[] SINGLE_SESSION_VO_KEYS =
	{
		"MainMenu_Welcome01", "MainMenu_Welcome02", "MainMenu_Explanation01", "MainMenu_Explanation02",
		"Store_Welcome01", "DesignFlow_NailView_PolishPhase_Instructions01", "MatchThis_NailView_PolishPhase"
	};

	/// <summary>
	/// Whether each once-per-session line has played; a session lasts as long as the VOController.
	/// </summary>
	public static Dictionary<string, bool> Single_Session_VOs
	{
		get { return VOController.Instance.m_SingleSessionVOs; }
	}

	public static bool CanPlaySingleSessionVO(string voKey)
	{
		return !Single_Session_VOs[voKey];
	}

	public static void SetSingleSessionVOAsPlayed(string voKey, bool played = true)
	{
		Single_Session_VOs[voKey] = played;
	}
}
