// Stand-in for the Unity engine: AudioClip and AudioSource (silent; what plays is printed; a playing source's samples go through its object's OnAudioFilterRead).
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		/// <summary>A silent clip lengthSamples / frequency seconds long.</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
		}
	}

	public class AudioSource : Behaviour
	{
		float m_EndTime = float.NegativeInfinity;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;

		/// <summary>True while the clip's length has not run out (always while looping).</summary>
		public bool isPlaying
		{
			get { return clip != null && (loop ? m_EndTime > float.NegativeInfinity : Time.time < m_EndTime); }
		}

		public void Play()
		{
			if (clip == null)
			{
				return;
			}
			EngineHost.Print("[audio] play " + clip.name);
			m_EndTime = Time.time + clip.length;
		}

		public void Stop() { m_EndTime = float.NegativeInfinity; }

		/// <summary>The mixer: while playing, the frame's block of (silent) stereo samples goes through the filters on its object.</summary>
		internal void Mix(float deltaTime)
		{
			if (!isPlaying || !isActiveAndEnabled)
			{
				return;
			}
			float[] data = new float[2 * Mathf.RoundToInt(deltaTime * 44100)];
			foreach (MonoBehaviour filter in GetComponents<MonoBehaviour>())
			{
				EngineHost.Send(filter, "OnAudioFilterRead", data, 2);
			}
		}

		public void PlayOneShot(AudioClip oneShot) { PlayOneShot(oneShot, 1f); }

		public void PlayOneShot(AudioClip oneShot, float volumeScale)
		{
			if (oneShot != null)
			{
				EngineHost.Print("[audio] play " + oneShot.name);
			}
		}
	}
}
