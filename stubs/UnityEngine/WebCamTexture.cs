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
	}
}
