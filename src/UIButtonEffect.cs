/*
 * Base for visual reactions to a UIButton on the same GameObject: Awake subscribes to that button
 * and picks the target object, and OnNotify turns each notification into one of four overridable
 * hooks.
 */
using UnityEngine;

public abstract class UIButtonEffect : Observer
{
	public GameObject m_GameObjectToEffect;

	protected UIButton m_Button;

	public void Awake()
	{
		UIButton button = GetComponent<UIButton>();
		if (button != null && !m_SubjectsList.Contains(button))
		{
			m_SubjectsList.Add(button);
		}

		// Without an explicit target, the effect acts on its own GameObject.
		if (m_GameObjectToEffect == null)
		{
			m_GameObjectToEffect = gameObject;
		}
	}

	public override void OnNotify(ISubject subject, object args)
	{
		base.OnNotify(subject, args);

		if (subject is UIButton)
		{
			m_Button = subject as UIButton;
			// States are tested in the order down, up, fired, canceled, and only the first match
			// is dispatched.
			if (m_Button.IsDown(subject, args))
			{
				OnButtonDown();
			}
			else if (m_Button.IsUp(subject, args))
			{
				OnButtonUp();
			}
			else if (m_Button.IsFired(subject, args))
			{
				OnButtonFire();
			}
			else if (m_Button.IsCanceled(subject, args))
			{
				OnButtonCancel();
			}
		}
	}

	protected virtual void OnButtonDown()
	{
	}
	protected virtual void OnButtonUp()
	{
	}
	protected virtual void OnButtonFire()
	{
	}
	protected virtual void OnButtonCancel()
	{
	}
}
