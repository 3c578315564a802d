/*
 * Pattern or tip overlay layer on one MeshRenderer. It sets the texture from Resources, the colour
 * from GAME_COLORS, and the tiling or offset from m_SliderRatio. Pattern and tip share the
 * material's _MainTex transform: UpdateScale writes pattern tiling and UpdateYOffset writes tip
 * placement, each setting m_PatternType. Changes of texture, colour and scale progress are sent to
 * the preview window with CUSTOMIZE_TIPS or CUSTOMIZE_PATTERNS chosen by that type. ResetLayer
 * restores the empty pattern, the configured default colour and the full-ratio scale.
 */
using UnityEngine;

public class NailPatternsLayer : BaseNailLayer
{
	private const string DEFAULT_PATTERN_PATH = "Textures/Patterns/";
	
	private const float MAX_PATTERN_SCALE_VALUE = 2f;
	private const float MIN_PATTERN_SCALE_VALUE = 6f;
	
	private const float MAX_TIP_OFFSET_VALUE = 0.05f;
	private const float MIN_TIP_OFFSET_VALUE = 0.35f;

	private const float TIP_X_OFFSET_VALUE = 0.5f;
	private readonly Vector2 DEFAULT_TIP_SCALE = new Vector2(2f, 0.7f);

	public MeshRenderer m_LayerRenderer;
	
	//pattern values
	public Color m_Color = Color.gray;
	public float m_Scale;
	public string m_ColorId;
	public string m_PatternId = "PatternEmpty";
	private float m_SliderRatio = 0.5f;
	
	//tip values
	public float m_YOffset;
	
	//general values
	public GameEnums.ePatternType m_PatternType;
	public bool m_IsModified = false;
	
	public float SliderRatio
	{
		get{return m_SliderRatio;}
		set { m_SliderRatio = value;}
	}

	public void UpdateColor(string colorId, bool notify = true)
	{
		m_ColorId = colorId;
		// An unknown colour id is still stored and notified, but the previous m_Color stays on the
		// material.
		if(GameConstants.GAME_COLORS.ContainsKey(colorId))
		{
			m_Color = GameConstants.GAME_COLORS[colorId].m_ColourBase;
		}
		
		m_LayerRenderer.material.SetColor("_Color", m_Color);
		
		if(notify && CheckRegisteredObserver())
		{
			GameEnums.eNailViewActivity viewActivity = (m_PatternType == GameEnums.ePatternType.TIP)? GameEnums.eNailViewActivity.CUSTOMIZE_TIPS : GameEnums.eNailViewActivity.CUSTOMIZE_PATTERNS;
			NotifyObservers(new ProgressFeedbackIcon.FeedbackData(m_PatternId, viewActivity, GameEnums.eNailActivityChange.PATTERN_COLOR, m_ColorId));
		}
	}
	
	public void UpdateScale()
	{
		m_PatternType = GameEnums.ePatternType.PATTERN;
		
		// The ratio maps from 6 at 0 to 2 at 1, so 0.5 gives 4.
		m_Scale = Mathf.Lerp(MIN_PATTERN_SCALE_VALUE, MAX_PATTERN_SCALE_VALUE, m_SliderRatio);
		
		//adjust values based on transform global scale
		float xInverseScale = m_LayerRenderer.transform.lossyScale.x / m_LayerRenderer.transform.lossyScale.y;
		
		Vector2 newScale = new Vector2(m_Scale * xInverseScale, m_Scale);
		
		m_LayerRenderer.material.SetTextureScale("_MainTex", newScale);
		// An offset of minus half the scale puts texture coordinate 0 at the quad's centre. With
		// scale (8, 4), uv 0.5 maps to 0.5·8 − 4 = 0.
		m_LayerRenderer.material.SetTextureOffset("_MainTex", newScale / -2f);
	}
	
	public void UpdatePatternTexture(string patternId, GameEnums.ePatternType patternType, bool notify = true)
	{
		m_PatternType = patternType;
		
		m_PatternId = patternId;

		Texture2D texture = Resources.Load(DEFAULT_PATTERN_PATH + patternId) as Texture2D;

		m_LayerRenderer.material.shader = Shader.Find("TelraTia/Pattern");
        m_LayerRenderer.material.SetTexture("_MainTex", texture);
		
		if(notify && CheckRegisteredObserver())
		{
			GameEnums.eNailViewActivity viewActivity = (m_PatternType == GameEnums.ePatternType.TIP)? GameEnums.eNailViewActivity.CUSTOMIZE_TIPS : GameEnums.eNailViewActivity.CUSTOMIZE_PATTERNS;
			NotifyObservers(new ProgressFeedbackIcon.FeedbackData(m_PatternId, viewActivity, GameEnums.eNailActivityChange.ITEM_ID, null));
		}
	}
	
	public void UpdateYOffset()
	{
		m_PatternType = GameEnums.ePatternType.TIP;

		// The ratio maps the tip offset from 0.35 at 0 to 0.05 at 1, so 0.5 gives 0.2.
		m_YOffset = Mathf.Lerp(MIN_TIP_OFFSET_VALUE, MAX_TIP_OFFSET_VALUE, m_SliderRatio);
		m_LayerRenderer.material.SetTextureOffset("_MainTex", new Vector2(TIP_X_OFFSET_VALUE, m_YOffset));
		m_LayerRenderer.material.SetTextureScale("_MainTex", DEFAULT_TIP_SCALE);
	}

	public override void OnShapeSet(Texture2D shapeMask)
	{
		base.OnShapeSet(shapeMask);
		
		SetMaskTexture(m_LayerRenderer, shapeMask);
	}
	
	public override void ResetLayer(bool notify = true)
	{
		base.ResetLayer(true);
		
		m_PatternId = "PatternEmpty";
		
		if(notify && CheckRegisteredObserver())
		{
			GameEnums.eNailViewActivity viewActivity = (m_PatternType == GameEnums.ePatternType.TIP)? GameEnums.eNailViewActivity.CUSTOMIZE_TIPS : GameEnums.eNailViewActivity.CUSTOMIZE_PATTERNS;
			NotifyObservers(new ProgressFeedbackIcon.FeedbackData(m_PatternId, viewActivity, GameEnums.eNailActivityChange.ITEM_ID, null));
		}
		
		// With notify set, this sends a second ITEM_ID notice after the one above. It also sets
		// the type to PATTERN before UpdateColor reads it.
		UpdatePatternTexture(m_PatternId, GameEnums.ePatternType.PATTERN, notify);
		UpdateColor(ConfigurationManager.Instance.GetStringValue("DefaultNailPatternColorID", "Pink"), notify);
		
		// A ratio of 1 gives the smallest tiling value, 2.
		m_SliderRatio = 1f;
		UpdateScale();
		
		m_IsModified = false;
	}

	public void CheckProgress()
	{
		if(CheckRegisteredObserver())
		{
			GameEnums.eNailViewActivity viewActivity = (m_PatternType == GameEnums.ePatternType.TIP)? GameEnums.eNailViewActivity.CUSTOMIZE_TIPS : GameEnums.eNailViewActivity.CUSTOMIZE_PATTERNS;
			// The slider ratio itself is the payload, not the derived scale.
			NotifyObservers(new ProgressFeedbackIcon.FeedbackData(m_PatternId, viewActivity, GameEnums.eNailActivityChange.PATTERN_SCALE, m_SliderRatio));
		}
	}
}
