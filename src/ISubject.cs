/// <summary>
/// Something observers register with; it notifies each of them with (subject, args).
/// </summary>
public interface ISubject
{
	void RegisterObserver(IObserver observer);
	void UnregisterObserver(IObserver observer);
	void NotifyObservers(object args);
}
