/// <summary>
/// The polish layer: its canvas takes colours and glitter, and the mask canvas keeps the glitter
/// out of the gaps between nails.
/// </summary>
public class NailGlitterLayer : NailCanvasLayer
{
	public TouchableCanvas m_GlitterMaskCanvas;

	public override void ResetLayer(bool notify = true)
	{
		base.ResetLayer(notify);

		SetEmptyCanvas(m_GlitterMaskCanvas);
	}
}
