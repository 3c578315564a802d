/*
 * Scales the target instantly on button events. The press and fire scales are multiplied
 * component-wise by the scale captured on the first press, and that captured scale is restored on
 * release or cancel.
 */
using UnityEngine;

public class UIButtonScaleEffect : UIButtonEffect
{
	public Vector3 m_DownScale = Vector3.one;
	public Vector3 m_UpScale = Vector3.one;
	public Vector3 m_FireScale = Vector3.one;

	protected Vector3 m_InitialScale;
	protected bool m_ScaleInitialized = false;

	protected override void OnButtonDown()
	{
		// The resting scale is captured once, on the first press, from the target's transform.
		if (!m_ScaleInitialized)
		{
			m_InitialScale = m_GameObjectToEffect.transform.localScale;
			m_ScaleInitialized = true;
		}

		// Example: a captured scale of (2, 2, 1) with m_DownScale (0.9, 0.9, 1) gives (1.8, 1.8,
		// 1).
		m_GameObjectToEffect.transform.localScale = new Vector3(m_DownScale.x * m_InitialScale.x, m_DownScale.y * m_InitialScale.y, m_DownScale.z * m_InitialScale.z);
	}

	protected override void OnButtonUp()
	{
		m_GameObjectToEffect.transform.localScale = m_InitialScale;
	}

	protected override void OnButtonFire()
	{
		m_GameObjectToEffect.transform.localScale = new Vector3(m_FireScale.x * m_InitialScale.x, m_FireScale.y * m_InitialScale.y, m_FireScale.z * m_InitialScale.z);
	}

	/// <summary>
	/// Cancel restores the resting scale in the same way as a release.
	/// </summary>
	protected override void OnButtonCancel()
	{
		base.OnButtonCancel();
		OnButtonUp();
	}
}
