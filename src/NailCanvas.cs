using UnityEngine;

/// <summary>
/// The canvas of a nail layer. Every stroke is painted on the mask canvas too, so the glitter mask
/// follows the polish strokes (the mask's own brush mode decides whether they add or clear it).
/// </summary>
public class NailCanvas : TouchableCanvas
{
	public Canvas m_MaskCanvas;

	public override void RenderLine(Vector2 start, Vector2 end)
	{
		base.RenderLine(start, end);

		if(m_MaskCanvas != null)
		{
			float ratio = (float)m_MaskCanvas.CanvasTexture.width / CanvasTexture.width;
			m_MaskCanvas.RenderLine(start * ratio, end * ratio);
		}
	}
}
