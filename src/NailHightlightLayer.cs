/*
 * Highlight layer that applies the nail shape mask to its renderer.
 */
using UnityEngine;

public class NailHightlightLayer : BaseNailLayer
{
	public Renderer m_Renderer;

	public override void OnShapeSet(Texture2D shapeMask)
	{
		base.OnShapeSet(shapeMask);

		SetMaskTexture(m_Renderer, shapeMask);
	}
}
