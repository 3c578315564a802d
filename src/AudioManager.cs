using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds on its own sources: menu music, jingles, SFX, UI SFX, and looping SFX
/// kept by key (an optional start clip, the loop, an optional end clip).
/// </summary>
public class AudioManager : SingletonComponent<AudioManager>
{
	private const string MENU_MUSIC_PATH = "Audio/Music/NorleRia_Nails_Music_Menu";

	private class LoopingSFX
	{
		public AudioSource m_Source;
		public AudioClip m_LoopClip;
		public AudioClip m_EndClip;
		public bool m_IsOn;
	}

	private readonly Dictionary<string, LoopingSFX> m_LoopingSFX = new Dictionary<string, LoopingSFX>();
	private AudioSource m_MusicSource;
	private AudioSource m_JingleSource;
	private AudioSource m_SFXSource;
	private AudioSource m_UISFXSource;

	private void Awake()
	{
		// The music has its own object, where its stereo filter runs.
		GameObject music = new GameObject("Music");
		music.transform.parent = transform;
		m_MusicSource = music.AddComponent<AudioSource>();
		music.AddComponent<SimulatedStereoAudio>();
		m_MusicSource.loop = true;
		m_JingleSource = gameObject.AddComponent<AudioSource>();
		m_SFXSource = gameObject.AddComponent<AudioSource>();
		m_UISFXSource = gameObject.AddComponent<AudioSource>();
	}

	/// <summary>
	/// Starts the menu music unless it already plays.
	/// </summary>
	public void PlayMenuMusic()
	{
		if (!m_MusicSource.isPlaying)
		{
			m_MusicSource.clip = Resources.Load<AudioClip>(MENU_MUSIC_PATH);
			m_MusicSource.Play();
		}
	}

	public void PlayJingle(string path)
	{
		PlayJingle(Resources.Load<AudioClip>(path));
	}

	/// <summary>
	/// A jingle replaces the one playing.
	/// </summary>
	public void PlayJingle(AudioClip clip)
	{
		m_JingleSource.clip = clip;
		m_JingleSource.Play();
	}

	public void PlaySFX(string path)
	{
		m_SFXSource.PlayOneShot(Resources.Load<AudioClip>(path));
	}

	/// <summary>
	/// With stopPrevious the UI sound playing is cut, otherwise they overlap.
	/// </summary>
	public void PlayUISFX(AudioClip clip, bool stopPrevious)
	{
		if (stopPrevious)
		{
			m_UISFXSource.clip = clip;
			m_UISFXSource.Play();
		}
		else
		{
			m_UISFXSource.PlayOneShot(clip);
		}
	}

	public void PlayLoopingSFX(string key, AudioClip loopClip, float volume, bool stopPrevious)
	{
		PlayLoopingSFX(key, null, loopClip, null, volume, stopPrevious);
	}

	/// <summary>
	/// Plays the start clip, then the loop until StopLoopingSFX; a loop on already under this key is
	/// restarted with stopPrevious and kept otherwise.
	/// </summary>
	public void PlayLoopingSFX(string key, AudioClip startClip, AudioClip loopClip, AudioClip endClip, float volume, bool stopPrevious)
	{
		LoopingSFX sfx;
		if (!m_LoopingSFX.TryGetValue(key, out sfx))
		{
			sfx = new LoopingSFX { m_Source = gameObject.AddComponent<AudioSource>() };
			m_LoopingSFX.Add(key, sfx);
		}
		else if (sfx.m_IsOn && !stopPrevious)
		{
			return;
		}

		sfx.m_IsOn = true;
		sfx.m_LoopClip = loopClip;
		sfx.m_EndClip = endClip;
		sfx.m_Source.volume = volume;
		sfx.m_Source.loop = startClip == null;
		sfx.m_Source.clip = startClip != null ? startClip : loopClip;
		sfx.m_Source.Play();
	}

	/// <summary>
	/// Ends the loop under this key: at once when immediate, otherwise through its end clip.
	/// </summary>
	public void StopLoopingSFX(string key, bool immediate)
	{
		LoopingSFX sfx;
		if (!m_LoopingSFX.TryGetValue(key, out sfx) || !sfx.m_IsOn)
		{
			return;
		}

		sfx.m_IsOn = false;
		sfx.m_Source.Stop();
		if (!immediate && sfx.m_EndClip != null)
		{
			sfx.m_Source.loop = false;
			sfx.m_Source.clip = sfx.m_EndClip;
			sfx.m_Source.Play();
		}
	}

	private void Update()
	{
		foreach (LoopingSFX sfx in m_LoopingSFX.Values)
		{
			// The start clip has run out: the loop takes over.
			if (sfx.m_IsOn && !sfx.m_Source.loop && !sfx.m_Source.isPlaying)
			{
				sfx.m_Source.clip = sfx.m_LoopClip;
				sfx.m_Source.loop = true;
				sfx.m_Source.Play();
			}
		}
	}
}
