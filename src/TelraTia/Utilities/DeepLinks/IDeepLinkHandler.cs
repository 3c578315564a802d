namespace TelraTia.Utilities.DeepLinks
{
	/// <summary>
	/// Marks a class whose static [DeepLink] methods the DeepLinkManager calls.
	/// </summary>
	public interface IDeepLinkHandler
	{
	}
}
