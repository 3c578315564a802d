using UnityEngine;

/// <summary>
/// A brush size of the polish view: the brush it gives in colour mode and in glitter mode, each
/// with its scale.
/// </summary>
public class BrushSizeButton : UIButton
{
	public Texture2D m_ColorBrushTexture;
	public Texture2D m_GlitterBrushTexture;
	public float m_ColorBrushScale = 1.0f;
	public float m_GlitterBrushScale = 1.0f;
}
