/// <summary>
/// An observer component that is a subject too.
/// </summary>
public class SubjectObserver : Observer, ISubject
{
	/// <summary>
	/// Created on first register, unregister or notify through Subject, so the observer list exists
	/// without relying on Awake or on a field initializer.
	/// </summary>
	private BaseSubject m_Subject;

	private BaseSubject Subject
	{
		get
		{
			if (m_Subject == null)
			{
				m_Subject = new BaseSubject(this);
			}
			return m_Subject;
		}
	}

	public void RegisterObserver(IObserver observer)
	{
		Subject.RegisterObserver(observer);
	}

	public void UnregisterObserver(IObserver observer)
	{
		Subject.UnregisterObserver(observer);
	}

	public void NotifyObservers(object args)
	{
		Subject.NotifyObservers(args);
	}
}
