/// <summary>
/// Called back by each subject it registers with, getting sender and args.
/// </summary>
public interface IObserver
{
	void OnNotify(ISubject subject, object args);
}
