using System.Collections.Generic;

/// <summary>
/// A yes-or-no question: closes itself and tells the view beneath the answer, ACTION YES or NO.
/// </summary>
public class ConfirmationPopupView : View
{
	public UIButton m_YesButton;
	public UIButton m_NoButton;

	public override void OnNotify(ISubject subject, object args)
	{
		base.OnNotify(subject, args);

		bool isYes = m_YesButton.IsFired(subject, args);
		if (isYes || m_NoButton.IsFired(subject, args))
		{
			Dictionary<string, object> answer = new Dictionary<string, object>();
			answer["ACTION"] = isYes ? "YES" : "NO";
			FlowManager.Instance.TriggerAction(FlowManager.CLOSE_ACTION, answer);
		}
	}
}
