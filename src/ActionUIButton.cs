/// <summary>
/// Button that, once fired and its observers told, triggers its m_ActionKey in the flow.
/// </summary>
public class ActionUIButton : UIButton
{
	public override void OnButtonFire()
	{
		base.OnButtonFire();
		if (!string.IsNullOrEmpty(m_ActionKey))
		{
			FlowManager.Instance.TriggerAction(m_ActionKey);
		}
	}
}
