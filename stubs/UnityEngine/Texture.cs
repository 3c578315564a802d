// Stand-in for the Unity engine: Texture, Texture2D (real pixels), RenderTexture.
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Texture2D keeps its pixels in a Color array, and every write goes through Store. Store
	/// rounds each channel to 8 bits and makes alpha read 1 for RGB24. PNG bytes pass through Png,
	/// while RenderTexture keeps only its size.
	/// </summary>
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum RenderTextureFormat { Default = 7 }
	public enum TextureWrapMode { Repeat, Clamp }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public TextureWrapMode wrapMode { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] m_Pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		/// <summary>Starts with clear pixels.</summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.format = format;
			Resize(width, height);
		}

		public TextureFormat format { get; private set; }

		internal override Object CloneObject()
		{
			var copy = (Texture2D)base.CloneObject();
			copy.m_Pixels = (Color[])m_Pixels.Clone();
			return copy;
		}

		public bool Resize(int w, int h)
		{
			width = w;
			height = h;
			m_Pixels = new Color[w * h];
			return true;
		}

		int Index(int x, int y)
		{
			if (wrapMode == TextureWrapMode.Clamp)
			{
				return Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1);
			}
			return (int)Mathf.Repeat(y, height) * width + (int)Mathf.Repeat(x, width);
		}

		/// <summary>What the format keeps: no alpha in RGB24 (reads 1), 8-bit channels.</summary>
		Color Store(Color c)
		{
			Color32 b = c;
			Color s = b;
			if (format == TextureFormat.RGB24)
			{
				s.a = 1f;
			}
			return s;
		}

		public Color GetPixel(int x, int y) { return m_Pixels[Index(x, y)]; }
		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height)
			{
				m_Pixels[y * width + x] = Store(color);
			}
		}

		public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }

		public void SetPixels(Color[] colors) { SetPixels(0, 0, width, height, colors); }

		public void SetPixels(int x, int y, int w, int h, Color[] colors)
		{
			for (int j = 0; j < h; j++)
			{
				for (int i = 0; i < w; i++)
				{
					m_Pixels[(y + j) * width + x + i] = Store(colors[j * w + i]);
				}
			}
		}

		public Color32[] GetPixels32() { return m_Pixels.Select(c => (Color32)c).ToArray(); }
		public void SetPixels32(Color32[] colors) { SetPixels(colors.Select(c => (Color)c).ToArray()); }

		public void Apply() { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

		/// <summary>Copies from RenderTexture.active, clear as nothing is drawn; black without one.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			// Unity reads real rendered pixels from the active render target, or from the screen
			// when there is none; this stub writes one fixed colour instead.
			Color c = RenderTexture.active != null ? Color.clear : Color.black;
			for (int j = 0; j < (int)source.height; j++)
			{
				for (int i = 0; i < (int)source.width; i++)
				{
					SetPixel(destX + i, destY + j, c);
				}
			}
		}

		public byte[] EncodeToPNG() { return Png.Encode(width, height, GetPixels32()); }

		/// <summary>Reads a PNG (8-bit RGB/RGBA); the texture takes its size.</summary>
		public bool LoadImage(byte[] data)
		{
			int w, h;
			Color32[] pixels = Png.Decode(data, out w, out h);
			if (pixels == null)
			{
				return false;
			}
			Resize(w, h);
			SetPixels32(pixels);
			return true;
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
		}

		public static RenderTexture active { get; set; }
		public void Release() { }
	}
}
