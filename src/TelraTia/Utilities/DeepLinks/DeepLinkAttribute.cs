using System;

namespace TelraTia.Utilities.DeepLinks
{
	/// <summary>
	/// The link (scheme and name) a method handles; with keepPath the rest of the path is handed
	/// on as one string instead of one parameter per segment.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class DeepLinkAttribute : Attribute
	{
		public DeepLinkAttribute(string uri, bool keepPath = false)
		{
			Uri = uri;
			KeepPath = keepPath;
		}

		public string Uri { get; private set; }

		public bool KeepPath { get; private set; }
	}
}
