using UnityEngine;

/// <summary>
/// While enabled, the object's scale swells by m_PulseScale of itself and back, once every
/// m_PulseDuration seconds; disabling puts the scale back.
/// </summary>
public class PulseObject : MonoBehaviour
{
	public float m_PulseScale = 0.1f;
	public float m_PulseDuration = 1f;

	private Vector3 m_BaseScale;
	private float m_ElapsedTime;

	private void OnEnable()
	{
		m_BaseScale = transform.localScale;
		m_ElapsedTime = 0f;
	}

	private void OnDisable()
	{
		transform.localScale = m_BaseScale;
	}

	private void Update()
	{
		m_ElapsedTime += Time.deltaTime;
		transform.localScale = m_BaseScale * (1f + m_PulseScale * PulseAlpha.Wave(m_ElapsedTime / m_PulseDuration));
	}
}
