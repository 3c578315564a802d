/// <summary>
/// The game's shared enumerations.
/// </summary>
public static class GameEnums
{
	public enum eActivityId
	{
		FREE_STYLE,
		MATCH_THIS,
		STYLE_THAT,
		CREATIVE
	}

	public enum eHandType
	{
		MODEL,
		PHOTO
	}

	/// <summary>
	/// In the order of the hand's nail anchors.
	/// </summary>
	public enum eFingerType
	{
		THUMB,
		INDEX,
		MIDDLE,
		RING,
		PINKY
	}

	public enum eNailViewActivity
	{
		POLISH,
		GLITTER,
		CUSTOMIZE_TIPS,
		CUSTOMIZE_PATTERNS
	}

	public enum eNailActivityChange
	{
		ITEM_ID,
		POLISH_COVERAGE,
		PATTERN_SCALE,
		PATTERN_COLOR
	}

	public enum ePatternType
	{
		PATTERN,
		TIP
	}

	/// <summary>
	/// From the first title upward, without gaps.
	/// </summary>
	public enum ePlayerTitle
	{
		DESIGNER_TITLE_01,
		DESIGNER_TITLE_02,
		DESIGNER_TITLE_03,
		DESIGNER_TITLE_04,
		DESIGNER_TITLE_05
	}

	/// <summary>
	/// Landscape width to height; r4_3 is the 4:3 ratio by its plain name.
	/// </summary>
	public enum eScreenRatio
	{
		iPad_4_3,
		iPhone_3_2,
		iPhone_16_9,
		r4_3 = iPad_4_3
	}
}
