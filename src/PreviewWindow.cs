using UnityEngine;

/// <summary>
/// The game UI's preview window: one progress icon per nail activity, fed by the nail layers and
/// the polish canvas it observes. Its button maximizes and minimizes it.
/// </summary>
public class PreviewWindow : Observer
{
	public ProgressFeedbackIcon[] m_FeedbackIcons = new ProgressFeedbackIcon[0];
	public UIButton m_WindowButton;
	/// <summary>
	/// Shown while the window is maximized.
	/// </summary>
	public GameObject m_MaximizedWindow;

	public bool IsWindowMaximized
	{
		get { return m_MaximizedWindow != null && m_MaximizedWindow.activeSelf; }
	}

	protected override void Awake()
	{
		base.Awake();

		PersistantObjectManager.Instance.PreviewWindow = this;
		if(m_WindowButton != null)
		{
			m_SubjectsList.Add(m_WindowButton);
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		if(!PersistantObjectManager.IsInstanceNull && PersistantObjectManager.Instance.PreviewWindow == this)
		{
			PersistantObjectManager.Instance.PreviewWindow = null;
		}
	}

	public override void OnNotify(ISubject subject, object args)
	{
		base.OnNotify(subject, args);

		if(args is ProgressFeedbackIcon.FeedbackData)
		{
			UpdateFeedbackIcon((ProgressFeedbackIcon.FeedbackData)args, true);
		}
		else if(m_WindowButton != null && m_WindowButton.IsFired(subject, args) && m_MaximizedWindow != null)
		{
			m_MaximizedWindow.SetActive(!m_MaximizedWindow.activeSelf);
		}
	}

	/// <summary>
	/// Gives the feedback to its activity's icon and, when show is set, shows that icon.
	/// </summary>
	public void UpdateFeedbackIcon(ProgressFeedbackIcon.FeedbackData data, bool show)
	{
		ProgressFeedbackIcon icon = GetIcon(data.m_Activity);
		if(icon != null)
		{
			icon.Feedback = data;
			if(show)
			{
				icon.gameObject.SetActive(true);
			}
		}
	}

	public void ResetProgressIconState(GameEnums.eNailViewActivity activity)
	{
		ProgressFeedbackIcon icon = GetIcon(activity);
		if(icon != null)
		{
			icon.Feedback = null;
		}
	}

	/// <summary>
	/// Shows only the icon of the activity the nail is in.
	/// </summary>
	public void ChangeNailMode(GameEnums.eNailViewActivity activity)
	{
		foreach(ProgressFeedbackIcon icon in m_FeedbackIcons)
		{
			icon.gameObject.SetActive(icon.m_Activity == activity);
		}
	}

	private ProgressFeedbackIcon GetIcon(GameEnums.eNailViewActivity activity)
	{
		foreach(ProgressFeedbackIcon icon in m_FeedbackIcons)
		{
			if(icon.m_Activity == activity)
			{
				return icon;
			}
		}
		return null;
	}
}
