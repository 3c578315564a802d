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
		/// <summary>Limits repeats: the line is skipped until m_ReplayDelay seconds after it last started, or, when
		/// that is 0, for the rest of the session (while this controller lives).</summary>
		public bool m_LimitRepeats;
		public float m_ReplayDelay;
		/// <summary>Told the clip's path when it starts.</summary>
		public Action<string> m_QueuedVOPlayed;
		/// <summary>Silence after it, on top of DelayBetweenVOs.</summary>
		public float m_DelayAfter;
		public Action m_QueuedVOEnded;

		/// <summary>initialDelay, as the callers name it, is the replay delay.</summary>
		public sVOInfo(string voKey, bool queue = false, bool limitRepeats = false, float initialDelay = 0f, Action<string> queuedVOPlayed = null, float delayAfter = 0f)
		{
			m_VOKey = voKey;
			m_Queue = queue;
			m_LimitRepeats = limitRepeats;
			m_ReplayDelay = initialDelay;
			m_QueuedVOPlayed = queuedVOPlayed;
			m_DelayAfter = delayAfter;
			m_QueuedVOEnded = null;
		}
	}

	public float DelayBetweenVOs { get; set; } = 1f;

	internal readonly Dictionary<string, bool> m_SingleSessionVOs = VOConstants.SINGLE_SESSION_VO_KEYS.ToDictionary(key => key, key => false);

	private readonly List<sVOInfo> m_Queue = new List<sVOInfo>();
	/// <summary>When each repeat-limited line last started.</summary>
	private readonly Dictionary<string, float> m_LimitedVOStarts = new Dictionary<string, float>();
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
		if (!MayPlay(info))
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
	public void PlayVOSequence(string[] voKeys, bool queue = false, bool limitRepeats = false, float delayBetweenVOs = 0f, float replayDelay = 0f,
	                           Action<string> queuedVOPlayed = null, Action queuedVOEnded = null)
	{
		for (int i = 0; i < voKeys.Length; i++)
		{
			bool isLast = i == voKeys.Length - 1;
			PlayVO(new sVOInfo(voKeys[i], queue || i > 0, limitRepeats, replayDelay, queuedVOPlayed, isLast ? 0f : delayBetweenVOs),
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

	private bool MayPlay(sVOInfo info)
	{
		float started;
		return !info.m_LimitRepeats || !m_LimitedVOStarts.TryGetValue(info.m_VOKey, out started)
			|| (info.m_ReplayDelay > 0f && Time.time - started >= info.m_ReplayDelay);
	}

	private IEnumerator PlayQueue()
	{
		m_IsQueueRunning = true;
		while (m_Queue.Count > 0)
		{
			sVOInfo info = m_Queue[0];
			m_Queue.RemoveAt(0);
			if (!MayPlay(info))
			{
				continue;
			}
			if (info.m_LimitRepeats)
			{
				m_LimitedVOStarts[info.m_VOKey] = Time.time;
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
