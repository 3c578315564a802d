using UnityEngine;

/// <summary>
/// One nail of a hand: its layers (shape, polish and glitter canvas, patterns, highlight) sit in
/// its hierarchy.
/// </summary>
public class Nail : MonoBehaviour
{
	public const string SHAPE_MASK_PATH = "Textures/NailShapes/";

	public NailGlitterLayer m_NailGlitterLayer;
	public ParticleSystem m_NailCompletionParticleSystem;

	/// <summary>
	/// Loads the shape's mask and hands it to every layer of the nail.
	/// </summary>
	public void SetShape(string shapeId)
	{
		Texture2D shapeMask = Resources.Load<Texture2D>(SHAPE_MASK_PATH + shapeId);

		foreach(BaseNailLayer layer in GetComponentsInChildren<BaseNailLayer>(true))
		{
			layer.OnShapeSet(shapeMask);
		}
	}
}
