using UnityEngine;

public class ColorScrollDataItem : DraggableScrollDataItem
{
	public enum eNailPolishType
	{
		MATTE,
		GLITTER
	}

	public eNailPolishType m_NailPolishType;

	public LandanoSprite[] m_SpritesToTint;
	public LandanoSprite m_BottleCap;

	[HideInInspector]
	public Color m_MainColor = Color.white;

	[HideInInspector]
	public Color m_ShaderHighlightColor = Color.white;
	[HideInInspector]
	public Color m_ShaderBaseColor = Color.gray;
	[HideInInspector]
	public Color m_ShaderOutlineColor = Color.black;

	protected void Start()
	{
		ApplyPalette();
	}

	/// <summary>
	/// Takes the colours of the item's id and tints its sprites with them; a view picking the item
	/// before it has started calls this itself. Glitter items share the palette of their base
	/// colour: "RedGlitter" looks up "Red". Unknown ids keep the default white, gray and black.
	/// </summary>
	public void ApplyPalette()
	{
		string id = m_ItemId;

		if (m_ItemId.Contains("Glitter"))
		{
			id = m_ItemId.Substring(0, m_ItemId.IndexOf("Glitter"));
		}

		if (GameConstants.GAME_COLORS.ContainsKey(id))
		{
			ColorPalette palette = GameConstants.GAME_COLORS[id];
			m_MainColor = palette.m_ColourBase;
			m_ShaderHighlightColor = palette.m_ColourHighlight;
			m_ShaderBaseColor = palette.m_ColourBase;
			m_ShaderOutlineColor = palette.m_ColourOutline;
		}

		if (m_ToBeDisplayed != null)
		{
			// All tinted sprites share one shader lookup; each renderer gets its own material
			// instance through .material.
			Shader colouringShader = Shader.Find("TelraTia/Colouring");
			foreach(LandanoSprite spriteToTint in m_SpritesToTint)
			{
				spriteToTint.GetComponent<Renderer>().material.shader = colouringShader;
				spriteToTint.GetComponent<Renderer>().material.SetColor("_HighlightColor", m_ShaderHighlightColor);
				spriteToTint.GetComponent<Renderer>().material.SetColor("_BaseColor", m_ShaderBaseColor);
				spriteToTint.GetComponent<Renderer>().material.SetColor("_OutlineColor", m_ShaderOutlineColor);
			}
		}
	}
}
