using UnityEngine;
using TelraTia.Extensions;

/// <summary>
/// StartPulse fades the object's renderers in and out m_PulseCount times, m_PulseDuration seconds
/// each, ending transparent.
/// </summary>
public class PulseAlpha : MonoBehaviour
{
	public float m_PulseDuration = 1f;
	public int m_PulseCount = 3;

	private float m_ElapsedTime = -1f;

	/// <summary>
	/// Goes from 0 up to 1 and back to 0 as cycles goes from 0 to 1.
	/// </summary>
	public static float Wave(float cycles)
	{
		return (1f - Mathf.Cos(2f * Mathf.PI * cycles)) / 2f;
	}

	public void StartPulse()
	{
		m_ElapsedTime = 0f;
	}

	private void Update()
	{
		if (m_ElapsedTime < 0f)
		{
			return;
		}

		m_ElapsedTime += Time.deltaTime;
		bool done = m_ElapsedTime >= m_PulseDuration * m_PulseCount;
		gameObject.ChangeShaderMainColorAlpha(done ? 0f : Wave(m_ElapsedTime / m_PulseDuration));
		if (done)
		{
			m_ElapsedTime = -1f;
		}
	}
}
