/*
 * Nail layer backed by a touchable canvas or a plain polish renderer. It applies the shape mask to
 * the canvas renderer first, or to the polish renderer when there is no canvas. On reset it gives
 * the canvas a fresh square texture. m_TextureSaveKey names saved textures per finger.
 */
using UnityEngine;

public class NailCanvasLayer : BaseNailLayer
{
	public NailCanvas m_Canvas;
	public Renderer m_PolishRenderer;

	protected string m_TextureSaveKey = "CANVAS_TEXTURE";

	public override void OnShapeSet(Texture2D shapeMask)
	{
		base.OnShapeSet(shapeMask);

		if(m_Canvas != null)
		{
			SetMaskTexture(m_Canvas.m_Renderer, shapeMask);
		}
		else if(m_PolishRenderer != null)
		{
			SetMaskTexture(m_PolishRenderer, shapeMask);
		}
	}

	public override void ResetLayer(bool notify = true)
	{
		// The base is always called with true, whatever notify is.
		base.ResetLayer(true);

		SetEmptyCanvas(m_Canvas);
	}

	protected string GetTextureName(GameEnums.eFingerType nailType)
	{
		// The enum name, key and extension are joined, so value X gives "X_CANVAS_TEXTURE.png".
		return nailType + "_" + m_TextureSaveKey + ".png";
	}
	
	protected void SetEmptyCanvas(TouchableCanvas canvas)
	{
		if(canvas != null)
		{
			// The new texture is m_CanvasSize square with no mipmaps, clamped, and uploaded before
			// Clear runs on the canvas.
			Texture2D texture = new Texture2D(canvas.m_CanvasSize, canvas.m_CanvasSize, TextureFormat.ARGB32, false);
			texture.wrapMode = TextureWrapMode.Clamp;
			texture.Apply(false, false);
			
			canvas.CanvasTexture = texture;
			canvas.Clear();
		}
	}
}
