/*
 * Applies the same scale rules as UIButtonScaleEffect, but each change is tweened with
 * iTween.ScaleTo over m_TweenTime seconds instead of being set at once.
 */
using UnityEngine;

public class UIButtonScaleSmoothEffect : UIButtonScaleEffect
{
	/// <summary>
	/// Tween length in seconds for every scale change.
	/// </summary>
	public float m_TweenTime = 0.2f;

	protected override void OnButtonDown()
	{
		if (!m_ScaleInitialized)
		{
			m_InitialScale = m_GameObjectToEffect.transform.localScale;
			m_ScaleInitialized = true;
		}
		iTween.ScaleTo(m_GameObjectToEffect, new Vector3(m_DownScale.x * m_InitialScale.x, m_DownScale.y * m_InitialScale.y, m_DownScale.z * m_InitialScale.z), m_TweenTime);
	}

	protected override void OnButtonUp()
	{
		iTween.ScaleTo(m_GameObjectToEffect, m_InitialScale, m_TweenTime);
	}

	protected override void OnButtonFire()
	{
		iTween.ScaleTo(m_GameObjectToEffect, new Vector3(m_FireScale.x * m_InitialScale.x, m_FireScale.y * m_InitialScale.y, m_FireScale.z * m_InitialScale.z), m_TweenTime);
	}

	protected override void OnButtonCancel()
	{
		// The base cancel already calls the overridden OnButtonUp, so the restore tween is
		// requested here a second time.
		base.OnButtonCancel();
		OnButtonUp();
	}
}
