using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using UnityEngine;

/// <summary>
/// A challenge of Resources/Challenges.json: its name, its game mode and the polish each nail
/// requires, a colour id ("Red") for the polish activity or a glitter id ("RedGlitter") for the
/// glitter one. The challenges ask nothing of the tips and patterns.
/// </summary>
public class Challenge
{
	public enum eCompletionState
	{
		NONE,
		BASIC,
		ADVANCED
	}

	private const string COMPLETION_STATE_KEY = "CHALLENGE_COMPLETION_";

	[JsonInclude]
	public string ChallengeName { get; private set; }

	[JsonInclude]
	public GameEnums.eActivityId ChallengeGameMode { get; private set; }

	[JsonInclude]
	private Dictionary<GameEnums.eFingerType, string> NailPolish { get; set; } = new Dictionary<GameEnums.eFingerType, string>();

	/// <summary>
	/// Kept between runs.
	/// </summary>
	public eCompletionState CompletionState
	{
		get { return (eCompletionState)Enum.Parse(typeof(eCompletionState), SaveManager.Instance.Load(COMPLETION_STATE_KEY + ChallengeName, eCompletionState.NONE.ToString())); }
		set { SaveManager.Instance.Save(COMPLETION_STATE_KEY + ChallengeName, value.ToString()); }
	}

	/// <summary>
	/// The polish id the nail requires, or null.
	/// </summary>
	public string GetNailPolish(GameEnums.eFingerType fingerType)
	{
		string polish;
		return NailPolish.TryGetValue(fingerType, out polish) ? polish : null;
	}

	/// <summary>
	/// Paints the nail's polish canvas all over with the polish the finger requires, in its
	/// palette's base colour, with the brush given or, when null, the canvas's own.
	/// </summary>
	public void ApplyChallengeOnNail(Nail nail, Texture2D brushTexture, GameEnums.eFingerType fingerType)
	{
		string polish = NailPolish[fingerType];
		GlitterCanvas canvas = (GlitterCanvas)nail.m_NailGlitterLayer.m_Canvas;
		nail.m_NailGlitterLayer.ResetLayer(false);
		if(brushTexture != null)
		{
			canvas.BrushTexture = brushTexture;
		}
		canvas.m_ColorID = polish;
		canvas.BrushColor = GameConstants.GAME_COLORS[polish.Replace("Glitter", string.Empty)].m_ColourBase;
		canvas.FillCanvas();
	}
}
