using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

/// <summary>
/// The challenges of Resources/Challenges.json, the one being played, how far the player got
/// (stars and designer title) and which payoffs have played.
/// </summary>
public class ChallengeManager : SingletonComponent<ChallengeManager>
{
	private const string CHALLENGES_RESOURCE = "Challenges";
	private const string PLAYER_TITLE_PAYOFF_KEY = "PLAYER_TITLE_PAYOFF_";

	private Challenge m_CurrentChallenge;
	/// <summary>
	/// Activity payoffs played on the nails of the current challenge.
	/// </summary>
	private readonly HashSet<string> m_ActivityPayoffsPlayed = new HashSet<string>();

	public List<Challenge> Challenges { get; private set; }
	public List<Challenge> MatchThisChallenges { get; private set; }

	/// <summary>
	/// The challenge being played, null in free style; a new one starts with no payoff played.
	/// </summary>
	public Challenge CurrentChallenge
	{
		get { return m_CurrentChallenge; }
		set
		{
			m_CurrentChallenge = value;
			m_ActivityPayoffsPlayed.Clear();
		}
	}

	/// <summary>
	/// 1 for the first Match This challenge, 0 when the current one is none of them.
	/// </summary>
	public int CurrentMatchThisChallengeNumber
	{
		get { return MatchThisChallenges.IndexOf(m_CurrentChallenge) + 1; }
	}

	/// <summary>
	/// One star per Match This challenge completed, basic or advanced.
	/// </summary>
	public int NumberOfStarsEarned
	{
		get { return MatchThisChallenges.Count(challenge => challenge.CompletionState != Challenge.eCompletionState.NONE); }
	}

	private void Awake()
	{
		JsonSerializerOptions options = new JsonSerializerOptions();
		options.Converters.Add(new JsonStringEnumConverter());
		Challenges = JsonSerializer.Deserialize<List<Challenge>>(Resources.Load<TextAsset>(CHALLENGES_RESOURCE).text, options);
		MatchThisChallenges = Challenges.FindAll(challenge => challenge.ChallengeGameMode == GameEnums.eActivityId.MATCH_THIS);
	}

	public void ResetCurrentChallenge()
	{
		CurrentChallenge = null;
	}

	/// <summary>
	/// Whether the nail is being polished with the polish the current challenge requires of it.
	/// </summary>
	public bool CheckPolishRequirement(Dictionary<GameEnums.eFingerType, Nail> nails, GameEnums.eFingerType fingerType)
	{
		return m_CurrentChallenge != null && PolishCanvas(nails[fingerType]).m_ColorID == m_CurrentChallenge.GetNailPolish(fingerType);
	}

	/// <summary>
	/// Whether the nail meets what the current challenge requires of the activity: for polish and
	/// glitter, the required polish holds the best score of the nail's canvas evaluation; tips and
	/// patterns require nothing.
	/// </summary>
	public bool CheckActivityRequirementsMet(GameEnums.eNailViewActivity activity, Dictionary<GameEnums.eFingerType, Nail> nails, GameEnums.eFingerType fingerType)
	{
		if(m_CurrentChallenge == null)
		{
			return false;
		}
		if(activity != GameEnums.eNailViewActivity.POLISH && activity != GameEnums.eNailViewActivity.GLITTER)
		{
			return true;
		}
		return PolishCanvas(nails[fingerType]).m_Evaluation.GetHighestPointValue().Key == m_CurrentChallenge.GetNailPolish(fingerType);
	}

	/// <summary>
	/// Whether the current challenge is of this game mode and every nail meets its polish.
	/// </summary>
	public bool CheckAllNailRequirementsMet(Dictionary<GameEnums.eFingerType, Nail> nails, GameEnums.eActivityId gameMode)
	{
		return m_CurrentChallenge != null && m_CurrentChallenge.ChallengeGameMode == gameMode
			&& nails.Keys.All(fingerType => CheckActivityRequirementsMet(GameEnums.eNailViewActivity.POLISH, nails, fingerType));
	}

	public bool HasActivityPayoffPlayed(GameEnums.eFingerType fingerType, GameEnums.eNailViewActivity activity)
	{
		return m_ActivityPayoffsPlayed.Contains(fingerType + "_" + activity);
	}

	public void SaveActivityPayoff(GameEnums.eFingerType fingerType, GameEnums.eNailViewActivity activity, bool played)
	{
		if(played)
		{
			m_ActivityPayoffsPlayed.Add(fingerType + "_" + activity);
		}
		else
		{
			m_ActivityPayoffsPlayed.Remove(fingerType + "_" + activity);
		}
	}

	/// <summary>
	/// A title per star: the first star gives the first title, the last title stays once reached.
	/// </summary>
	public GameEnums.ePlayerTitle GetPlayerTitle()
	{
		return (GameEnums.ePlayerTitle)Mathf.Clamp(NumberOfStarsEarned - 1, 0, System.Enum.GetValues(typeof(GameEnums.ePlayerTitle)).Length - 1);
	}

	public string GetLocalizedPlayerTitle()
	{
		return LocalizationManager.Instance.GetLocalizedString(GetPlayerTitle().ToString());
	}

	/// <summary>
	/// Whether the payoff of the current title has played where the prefix says; kept between runs.
	/// </summary>
	public bool HasPlayerTitlePayoffPlayed(string prefix)
	{
		return SaveManager.Instance.Load(prefix + PLAYER_TITLE_PAYOFF_KEY + GetPlayerTitle(), false);
	}

	public void SavePlayerTitlePayoffState(string prefix, bool played)
	{
		SaveManager.Instance.Save(prefix + PLAYER_TITLE_PAYOFF_KEY + GetPlayerTitle(), played);
	}

	private static GlitterCanvas PolishCanvas(Nail nail)
	{
		return (GlitterCanvas)nail.m_NailGlitterLayer.m_Canvas;
	}
}
