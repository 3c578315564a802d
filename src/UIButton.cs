using System;
using UnityEngine;

/// <summary>
/// Button of the game's UI: takes presses only while enabled, shows its pushed icon while held,
/// plays its fire sound and tells ButtonFiredResponse when fired.
/// </summary>
public class UIButton : ButtonComponent
{
	public bool m_IsEnabled = true;
	/// <summary>
	/// Tells apart the buttons of one view that share a handler.
	/// </summary>
	public int m_UIButtonID;
	/// <summary>
	/// Flow action the button leads to, if any.
	/// </summary>
	public string m_ActionKey;
	public AudioClip m_ButtonFireSFX;
	public LandanoSprite m_IconSprite;
	/// <summary>
	/// Icon sprite shown while the button is held down.
	/// </summary>
	public string m_IconEnableSpriteName;
	/// <summary>
	/// Icon sprite shown while the button is up.
	/// </summary>
	public string m_IconDisableSpriteName;

	public event Action ButtonFiredResponse;

	public override bool OnTouchBegan(TouchEvent evt)
	{
		if (!m_IsEnabled)
		{
			return false;
		}
		SwitchIcon(m_IconEnableSpriteName);
		return base.OnTouchBegan(evt);
	}

	public override void OnTouchEnded(TouchEvent evt)
	{
		SwitchIcon(m_IconDisableSpriteName);
		base.OnTouchEnded(evt);
	}

	public override void OnTouchCanceled(TouchEvent evt)
	{
		SwitchIcon(m_IconDisableSpriteName);
		base.OnTouchCanceled(evt);
	}

	public override void OnButtonFire()
	{
		if (m_ButtonFireSFX != null)
		{
			AudioManager.Instance.PlayUISFX(m_ButtonFireSFX, false);
		}
		base.OnButtonFire();
		if (ButtonFiredResponse != null)
		{
			ButtonFiredResponse();
		}
	}

	private void SwitchIcon(string spriteName)
	{
		if (m_IconSprite != null && !string.IsNullOrEmpty(spriteName))
		{
			m_IconSprite.SwitchSprite(spriteName);
		}
	}
}
