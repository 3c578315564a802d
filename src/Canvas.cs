using UnityEngine;

/// <summary>
/// A paintable texture: the brush (texture, scale, colour) is stamped into its pixels along
/// lines, blended over them or erasing them. Its renderer shows the texture through the program
/// the native renderer links from the canvas shader sources.
/// </summary>
public class Canvas : TouchableComponent
{
	public enum eBrushMode
	{
		BLEND,
		ERASE
	}

	public int m_CanvasSize = 256;
	public Renderer m_Renderer;
	public eBrushMode m_BrushMode = eBrushMode.BLEND;
	/// <summary>
	/// Pixels between two brush stamps along a line.
	/// </summary>
	public int m_BrushPixelStep = 1;

	[SerializeField] protected Texture2D m_BrushTexture;
	[SerializeField] protected float m_BrushScale = 1f;
	[SerializeField] protected Color m_BrushColor = Color.white;

	protected uint m_ShaderProgram;
	private Texture2D m_CanvasTexture;

	/// <summary>
	/// The painted texture, shown as the renderer's main texture.
	/// </summary>
	public Texture2D CanvasTexture
	{
		get { return m_CanvasTexture; }
		set
		{
			m_CanvasTexture = value;
			if(m_Renderer != null)
			{
				m_Renderer.material.mainTexture = value;
			}
		}
	}

	public Texture2D BrushTexture
	{
		get { return m_BrushTexture; }
		set { m_BrushTexture = value; }
	}

	public float BrushScale
	{
		get { return m_BrushScale; }
		set { m_BrushScale = value; }
	}

	/// <summary>
	/// Tints the brush texture.
	/// </summary>
	public Color BrushColor
	{
		get { return m_BrushColor; }
		set { m_BrushColor = value; }
	}

	public void Clear()
	{
		m_CanvasTexture.SetPixels(new Color[m_CanvasTexture.width * m_CanvasTexture.height]);
		m_CanvasTexture.Apply();
	}

	/// <summary>
	/// Stamps the brush from start to end (canvas pixels), every m_BrushPixelStep pixels.
	/// </summary>
	public virtual void RenderLine(Vector2 start, Vector2 end)
	{
		float length = Vector2.Distance(start, end);
		for(float distance = 0f; distance <= length; distance += Mathf.Max(1, m_BrushPixelStep))
		{
			Stamp(length > 0f ? Vector2.Lerp(start, end, distance / length) : start);
		}
		m_CanvasTexture.Apply();
	}

	/// <summary>
	/// Has the native renderer link the canvas program from the two shader sources.
	/// </summary>
	public void UpdateShader(TextAsset vertexShaderSource, TextAsset fragmentShaderSource)
	{
		m_ShaderProgram = OpenGL.CreateProgram(vertexShaderSource.text, fragmentShaderSource.text);
	}

	private void Stamp(Vector2 centre)
	{
		int width = Mathf.RoundToInt(m_BrushTexture.width * m_BrushScale);
		int height = Mathf.RoundToInt(m_BrushTexture.height * m_BrushScale);
		int left = Mathf.RoundToInt(centre.x - width * 0.5f);
		int bottom = Mathf.RoundToInt(centre.y - height * 0.5f);

		for(int y = Mathf.Max(0, bottom); y < Mathf.Min(bottom + height, m_CanvasTexture.height); y++)
		{
			for(int x = Mathf.Max(0, left); x < Mathf.Min(left + width, m_CanvasTexture.width); x++)
			{
				Color brush = m_BrushTexture.GetPixel((x - left) * m_BrushTexture.width / width, (y - bottom) * m_BrushTexture.height / height) * m_BrushColor;
				Color pixel = m_CanvasTexture.GetPixel(x, y);
				if(m_BrushMode == eBrushMode.ERASE)
				{
					pixel.a *= 1f - brush.a;
				}
				else
				{
					// Straight-alpha "over": the brush covers the pixel by its alpha.
					float alpha = brush.a + pixel.a * (1f - brush.a);
					pixel = alpha > 0f ? (brush * brush.a + pixel * (pixel.a * (1f - brush.a))) / alpha : Color.clear;
					pixel.a = alpha;
				}
				m_CanvasTexture.SetPixel(x, y, pixel);
			}
		}
	}
}
