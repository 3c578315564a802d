// Stand-in for the Unity engine: Animation, AnimationClip, AnimationState and ParticleSystem (nothing drawn).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public sealed class AnimationState
	{
		internal float m_StartTime;
		internal bool m_Playing;

		public AnimationClip clip { get; internal set; }
		public string name { get; internal set; }
		/// <summary>
		/// A state here counts as running only until its clip's length has passed, whatever the
		/// wrap mode, unlike Unity, where a looping clip keeps playing until it is stopped.
		/// </summary>
		internal bool Running { get { return m_Playing && Time.time - m_StartTime < clip.length; } }
	}

	/// <summary>Legacy animation: a clip plays for its length.</summary>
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
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
