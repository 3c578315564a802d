// Stand-in for the Unity engine: WebCamTexture; the device's cameras are whatever the host or a test sets.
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

		public WebCamTexture() : this("", 640, 480) { }
		public WebCamTexture(string deviceName) : this(deviceName, 640, 480) { }

		public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight)
		{
			this.deviceName = deviceName;
			width = requestedWidth;
			height = requestedHeight;
		}

		public string deviceName { get; set; }
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = devices.Length > 0; }
		public void Stop() { isPlaying = false; }

		/// <summary>The picture the camera sees: blank here.</summary>
		public Color[] GetPixels() { return new Color[width * height]; }
	}
}
