/*
 * Applies the shape mask to its renderer and holds a collider container reference.
 */
using UnityEngine;

public class NailShapesLayer : BaseNailLayer
{
	public Renderer m_Renderer;
	public GameObject m_CollidersContainer;

	public override void OnShapeSet(Texture2D shapeMask)
	{
		base.OnShapeSet(shapeMask);

		SetMaskTexture(m_Renderer, shapeMask);
	}
}
