using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Speaks the voice-over lines one at a time: a line either replaces what is playing and queued,
/// or waits in the queue; DelayBetweenVOs seconds of silence separate queued lines.
/// </summary>
public class VOController : SingletonComponent<VOController>
{
	private const float FADE_OUT_TIME = 0.5f;

	public struct sVOInfo
	{
		public string m_VOKey;
		/// <summary>Waits for the lines before it instead of replacing them.</summary>
		public bool m_Queue;
		/// <summary>Plays at most once while this controller lives.</summary>
		public bool m_OncePerSession;
		/// <summary>Silence before it starts.</summary>
		public float m_InitialDelay;
		/// <summary>Told the clip's path when it starts.</summary>
		public Action<string> m_QueuedVOPlayed;
		/// <summary>Silence after it, on top of DelayBetweenVOs.</summary>
		public float m_DelayAfter;
		public Action m_QueuedVOEnded;

		public sVOInfo(string voKey, bool queue = false, bool oncePerSession = false, float initialDelay = 0f, Action<string> queuedVOPlayed = null, float delayAfter = 0f)
		{
			m_VOKey = voKey;
			m_Queue = queue;
			m_OncePerSession = oncePerSession;
			m_InitialDelay = initialDelay;
			m_QueuedVOPlayed = queuedVOPlayed;
			m_DelayAfter = delayAfter;
			m_QueuedVOEnded = null;
		}
	}

	public float DelayBetweenVOs { get; set; } = 1f;

	internal readonly Dictionary<string, bool> m_SingleSessionVOs = VOConstants.SINGLE_SESSION_VO_KEYS.ToDictionary(key => key, key => false);

	private readonly List<sVOInfo> m_Queue = new List<sVOInfo>();
	private readonly HashSet<string> m_PlayedOncePerSession = new HashSet<string>();
	private AudioSource m_Source;
	private Coroutine m_QueueCoroutine;
	private bool m_IsQueueRunning;
	private float m_FadeTimeLeft;

	/// <summary>
	/// A line is speaking, fading out or waiting its turn.
	/// </summary>
	public bool IsVOPlaying
	{
		get { return m_IsQueueRunning || m_Source.isPlaying; }
	}

	private void Awake()
	{
		m_Source = gameObject.AddComponent<AudioSource>();
	}

	/// <summary>
	/// queuedVOEnded runs when the line has finished.
	/// </summary>
	public void PlayVO(sVOInfo info, Action queuedVOEnded = null)
	{
		if (info.m_OncePerSession && m_PlayedOncePerSession.Contains(info.m_VOKey))
		{
			return;
		}
		if (!info.m_Queue)
		{
			StopVO(true);
		}
		info.m_QueuedVOEnded = queuedVOEnded;
		m_Queue.Add(info);
		if (!m_IsQueueRunning)
		{
			m_QueueCoroutine = StartCoroutine(PlayQueue());
		}
	}

	public void PlayRandomVO(string[] voKeys)
	{
		PlayVO(new sVOInfo(voKeys[UnityEngine.Random.Range(0, voKeys.Length)]));
	}

	/// <summary>
	/// The lines in order, delayBetweenVOs apart; queuedVOPlayed runs as each starts, queuedVOEnded
	/// when the last has finished.
	/// </summary>
	public void PlayVOSequence(string[] voKeys, bool queue = false, bool oncePerSession = false, float delayBetweenVOs = 0f, float initialDelay = 0f,
	                           Action<string> queuedVOPlayed = null, Action queuedVOEnded = null)
	{
		for (int i = 0; i < voKeys.Length; i++)
		{
			bool isLast = i == voKeys.Length - 1;
			PlayVO(new sVOInfo(voKeys[i], queue || i > 0, oncePerSession, i == 0 ? initialDelay : 0f, queuedVOPlayed, isLast ? 0f : delayBetweenVOs),
			       isLast ? queuedVOEnded : null);
		}
	}

	/// <summary>
	/// Drops the queued lines and stops the one speaking, at once or by fading it out.
	/// </summary>
	public void StopVO(bool immediate = false)
	{
		m_Queue.Clear();
		if (m_IsQueueRunning)
		{
			StopCoroutine(m_QueueCoroutine);
			m_IsQueueRunning = false;
		}
		if (immediate)
		{
			m_FadeTimeLeft = 0f;
			m_Source.Stop();
		}
		else if (m_Source.isPlaying)
		{
			m_FadeTimeLeft = FADE_OUT_TIME;
		}
	}

	private void Update()
	{
		if (m_FadeTimeLeft > 0f)
		{
			m_FadeTimeLeft -= Time.deltaTime;
			m_Source.volume = Mathf.Clamp01(m_FadeTimeLeft / FADE_OUT_TIME);
			if (m_FadeTimeLeft <= 0f)
			{
				m_Source.Stop();
			}
		}
	}

	private IEnumerator PlayQueue()
	{
		m_IsQueueRunning = true;
		while (m_Queue.Count > 0)
		{
			sVOInfo info = m_Queue[0];
			m_Queue.RemoveAt(0);
			if (info.m_InitialDelay > 0f)
			{
				yield return new WaitForSeconds(info.m_InitialDelay);
			}
			if (info.m_OncePerSession && !m_PlayedOncePerSession.Add(info.m_VOKey))
			{
				continue;
			}

			string path = VOConstants.VO_FOLDER + info.m_VOKey;
			m_FadeTimeLeft = 0f;
			m_Source.volume = 1f;
			m_Source.clip = Resources.Load<AudioClip>(path);
			m_Source.Play();
			if (info.m_QueuedVOPlayed != null)
			{
				info.m_QueuedVOPlayed(path);
			}
			while (m_Source.isPlaying)
			{
				yield return null;
			}

			if (info.m_QueuedVOEnded != null)
			{
				info.m_QueuedVOEnded();
			}
			if (m_Queue.Count > 0)
			{
				yield return new WaitForSeconds(DelayBetweenVOs + info.m_DelayAfter);
			}
		}
		m_IsQueueRunning = false;
	}
}
