// Stand-in for the Unity engine: WebCamTexture; the device's cameras are whatever the host or a test sets, and the
// picture a camera shows is one the stand-in makes itself.
namespace UnityEngine
{
	public struct WebCamDevice
	{
		public WebCamDevice(string name, bool isFrontFacing)
		{
			this.name = name;
			this.isFrontFacing = isFrontFacing;
		}

		public string name { get; }
		public bool isFrontFacing { get; }
	}

	public sealed class WebCamTexture : Texture
	{
		/// <summary>No camera unless set; EngineHost.Reset empties it.</summary>
		public static WebCamDevice[] devices { get; set; } = new WebCamDevice[0];

		public WebCamTexture()
		{
			width = 320;
			height = 240;
		}

		bool m_Playing;

		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }

		/// <summary>The frame shown now: a colour gradient across the picture whose blue drifts with the frame count; clear while stopped.</summary>
		public Color[] GetPixels()
		{
			Color[] pixels = new Color[width * height];
			for (int y = 0; m_Playing && y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					pixels[y * width + x] = new Color((float)x / width, (float)y / height, Time.frameCount % 60 / 60f);
				}
			}
			return pixels;
		}
	}
}
