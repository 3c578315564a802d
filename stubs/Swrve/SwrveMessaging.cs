// Stand-in for the Swrve SDK: in-app message formats and the listeners the game hands the SDK.
namespace Swrve.Messaging
{
	/// <summary>One layout of an in-app message.</summary>
	public class SwrveMessageFormat
	{
		public string Name;
	}

	public interface ISwrveMessageListener
	{
		void OnShow(SwrveMessageFormat format);
		void OnShowing(SwrveMessageFormat format);
		void OnDismiss(SwrveMessageFormat format);
	}

	public interface ISwrveCustomButtonListener
	{
		void OnAction(string customAction);
	}
}
