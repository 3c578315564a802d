using System;
using UnityEngine;

/// <summary>
/// A panel that shows by growing from nothing to its own scale and hides by shrinking away, over
/// m_AnimationDuration, then tells PanelAnimationComplete whether it is now hidden. A hidden
/// panel is inactive.
/// </summary>
public class UIPanel : MonoBehaviour
{
	public float m_AnimationDuration = 0.25f;

	/// <summary>
	/// Called with true when a hide ends, with false when a show ends.
	/// </summary>
	public Action<bool> PanelAnimationComplete;

	private Vector3 m_ShownScale;
	private Vector3 m_FromScale;
	private bool m_IsHiding;
	private bool m_IsAnimating;
	private bool m_Notify;
	private float m_ElapsedTime;

	private void Awake()
	{
		m_ShownScale = transform.localScale;
	}

	public void Show(bool animate, bool notify)
	{
		gameObject.SetActive(true);
		if (!m_IsAnimating)
		{
			transform.localScale = Vector3.zero;
		}
		Play(false, animate, notify);
	}

	public void Hide(bool animate, bool notify)
	{
		Play(true, animate, notify);
	}

	private void Play(bool hide, bool animate, bool notify)
	{
		m_IsHiding = hide;
		m_Notify = notify;
		m_FromScale = transform.localScale;
		m_ElapsedTime = 0f;
		m_IsAnimating = true;
		if (!animate || m_AnimationDuration <= 0f)
		{
			Finish();
		}
	}

	private void Update()
	{
		if (!m_IsAnimating)
		{
			return;
		}

		m_ElapsedTime += Time.deltaTime;
		float ratio = InterpolationAnimation.GetInterpolationRatio(0f, m_AnimationDuration, m_ElapsedTime, InterpolationAnimation.EaseInOutType.Quad);
		transform.localScale = Vector3.Lerp(m_FromScale, m_IsHiding ? Vector3.zero : m_ShownScale, ratio);
		if (m_ElapsedTime >= m_AnimationDuration)
		{
			Finish();
		}
	}

	private void Finish()
	{
		m_IsAnimating = false;
		transform.localScale = m_IsHiding ? Vector3.zero : m_ShownScale;
		if (m_IsHiding)
		{
			gameObject.SetActive(false);
		}
		if (m_Notify && PanelAnimationComplete != null)
		{
			PanelAnimationComplete(m_IsHiding);
		}
	}
}
