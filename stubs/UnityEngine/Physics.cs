// Stand-in for the Unity engine: Collider, BoxCollider, Physics raycasts and LayerMask.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		/// <summary>Hit along the ray within maxDistance (world units).</summary>
		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			float d;
			if (!LocalHit(ray, out d) || d > maxDistance)
			{
				return false;
			}
			hit = new RaycastHit { collider = this, distance = d };
			return true;
		}

		internal virtual bool LocalHit(Ray ray, out float distance) { distance = 0f; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		public Bounds bounds { get { return Renderer.WorldBounds(transform, new Bounds(center, size)); } }

		/// <summary>The ray taken into the box's own space, where it is an axis-aligned box.</summary>
		internal override bool LocalHit(Ray ray, out float distance)
		{
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 dir = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			float local;
			distance = 0f;
			if (!new Bounds(center, size).IntersectRay(new Ray(o, dir), out local))
			{
				return false;
			}
			distance = Vector3.Distance(ray.origin, transform.TransformPoint(o + dir.normalized * local));
			return true;
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
			hit = hits.FirstOrDefault();
			return hits.Length > 0;
		}

		/// <summary>Enabled colliders on active objects in the mask, nearest first.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				RaycastHit hit;
				if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, out hit, maxDistance))
				{
					hits.Add(hit);
				}
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}

	public struct LayerMask
	{
		static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		/// <summary>Layers the project names beyond Unity's built-in ones get numbers from 8 up as asked for.</summary>
		static readonly List<string> s_UserLayers = new List<string>();

		public static int NameToLayer(string layerName)
		{
			int i = Array.IndexOf(s_Names, layerName);
			if (i >= 0 && layerName != "")
			{
				return i;
			}
			if (!s_UserLayers.Contains(layerName))
			{
				s_UserLayers.Add(layerName);
			}
			return 8 + s_UserLayers.IndexOf(layerName);
		}
	}
}
