/// <summary>
/// The hand payoff screen: its flash plays as the screen opens.
/// </summary>
public class HandPayoffView : View
{
	public PayoffFlash m_PayoffFlash;

	protected override void OnViewOpened()
	{
		base.OnViewOpened();
		m_PayoffFlash.Restart();
	}
}
