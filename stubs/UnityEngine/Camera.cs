// Stand-in for the Unity engine: Camera (orthographic projection between screen and world).
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return allCameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera"); }
		}

		/// <summary>Enabled cameras on active objects.</summary>
		public static Camera[] allCameras
		{
			get { return FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); }
		}

		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public RenderTexture targetTexture { get; set; }

		/// <summary>Pixels of the target texture, else of the screen.</summary>
		Vector2 PixelSize
		{
			get { return targetTexture != null ? new Vector2(targetTexture.width, targetTexture.height) : new Vector2(Screen.width, Screen.height); }
		}

		/// <summary>Nothing is drawn.</summary>
		public void Render() { }

		/// <summary>x, y in pixels; z the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector2 s = PixelSize;
			float h = orthographicSize, w = h * (s.x / s.y);
			var local = new Vector3((p.x / s.x * 2f - 1f) * w, (p.y / s.y * 2f - 1f) * h, p.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector2 s = PixelSize;
			float h = orthographicSize, w = h * (s.x / s.y);
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((local.x / w + 1f) * 0.5f * s.x, (local.y / h + 1f) * 0.5f * s.y, local.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.forward);
		}
	}
}
