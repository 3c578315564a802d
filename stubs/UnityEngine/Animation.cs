// Stand-in for the Unity engine: Animation, AnimationClip, AnimationState and ParticleSystem (timed, nothing drawn).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public sealed class AnimationClip : Object
	{
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	public sealed class AnimationState
	{
		internal float m_StartTime;
		internal bool m_Playing;

		public AnimationClip clip { get; internal set; }
		public string name { get; internal set; }
		public float speed { get; set; } = 1f;
		public float length { get { return clip.length; } }
		public float time { get { return (Time.time - m_StartTime) * speed; } set { m_StartTime = Time.time - value / speed; } }
		internal bool Running { get { return m_Playing && (clip.wrapMode == WrapMode.Loop || time < length); } }
	}

	/// <summary>Legacy animation: a clip plays for its length (forever when looping).</summary>
	public class Animation : Behaviour
	{
		readonly List<AnimationState> m_States = new List<AnimationState>();
		AnimationClip m_Clip;

		public AnimationClip clip
		{
			get { return m_Clip; }
			set
			{
				m_Clip = value;
				if (value != null && this[value.name] == null)
				{
					AddClip(value, value.name);
				}
			}
		}

		public AnimationState this[string name] { get { return m_States.FirstOrDefault(s => s.name == name); } }
		public bool isPlaying { get { return m_States.Any(s => s.Running); } }

		public void AddClip(AnimationClip c, string name)
		{
			m_States.RemoveAll(s => s.name == name);
			m_States.Add(new AnimationState { clip = c, name = name });
		}

		public bool Play() { return m_Clip != null && Play(m_Clip.name); }

		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (state == null)
			{
				return false;
			}
			Stop();
			state.m_Playing = true;
			state.m_StartTime = Time.time;
			return true;
		}

		public void Stop() { m_States.ForEach(s => s.m_Playing = false); }
	}

	public class ParticleSystem : Component
	{
		float m_StartTime;
		bool m_Playing;
		internal bool m_Emitting = true;

		public float duration { get; set; } = 5f;
		public bool loop { get; set; } = true;
		public bool isPlaying { get { return m_Playing && (loop || Time.time - m_StartTime < duration); } }
		public EmissionModule emission { get { return new EmissionModule(this); } }

		public void Play()
		{
			m_Playing = true;
			m_StartTime = Time.time;
		}

		public void Stop() { m_Playing = false; }
		public void Clear() { }

		public struct EmissionModule
		{
			readonly ParticleSystem m_System;
			internal EmissionModule(ParticleSystem s) { m_System = s; }
			public bool enabled { get { return m_System.m_Emitting; } set { m_System.m_Emitting = value; } }
		}
	}
}
