// Stand-in for the Unity engine: Input touches, fed by EngineHost.Touch one event per finger per frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	/// <summary>
	/// Only fingerId, phase and position are kept in this stub; Unity's Touch also carries
	/// deltaPosition, tapCount and more.
	/// </summary>
	public struct Touch
	{
		public int fingerId { get; set; }
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}

	public static class Input
	{
		static readonly List<Touch> s_Pending = new List<Touch>();
		static readonly Dictionary<int, Vector2> s_Held = new Dictionary<int, Vector2>();
		static Touch[] s_Touches = new Touch[0];

		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }

		internal static void Queue(int fingerId, TouchPhase phase, Vector2 position)
		{
			s_Pending.Add(new Touch { fingerId = fingerId, phase = phase, position = position });
		}

		/// <summary>The frame's touches: the oldest queued event of each finger, else Stationary for a held finger.</summary>
		internal static void BeginFrame()
		{
			var frame = new List<Touch>();
			foreach (int id in s_Pending.Select(t => t.fingerId).Concat(s_Held.Keys).Distinct().ToList())
			{
				int i = s_Pending.FindIndex(t => t.fingerId == id);
				Vector2 last;
				s_Held.TryGetValue(id, out last);
				Touch t = i >= 0 ? s_Pending[i] : new Touch { fingerId = id, phase = TouchPhase.Stationary, position = last };
				if (i >= 0)
				{
					s_Pending.RemoveAt(i);
				}
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
				{
					s_Held.Remove(id);
				}
				else
				{
					s_Held[id] = t.position;
				}
				frame.Add(t);
			}
			s_Touches = frame.ToArray();
		}

		internal static void Reset()
		{
			s_Pending.Clear();
			s_Held.Clear();
			s_Touches = new Touch[0];
		}
	}
}
