using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TelraTia.Utilities.DeepLinks
{
	/// <summary>
	/// Opens deep links: calls the [DeepLink] method of an IDeepLinkHandler class whose link starts
	/// the uri and whose parameters fit the path segments after it. Unknown links do nothing.
	/// </summary>
	public class DeepLinkManager : SingletonComponent<DeepLinkManager>
	{
		private const char SLASH = '/';

		private List<KeyValuePair<DeepLinkAttribute, MethodInfo>> m_Handlers;

		private void Awake()
		{
			m_Handlers = (from type in typeof(IDeepLinkHandler).Assembly.GetTypes()
						  where typeof(IDeepLinkHandler).IsAssignableFrom(type)
						  from method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
						  let attribute = method.GetCustomAttribute<DeepLinkAttribute>()
						  where attribute != null
						  select new KeyValuePair<DeepLinkAttribute, MethodInfo>(attribute, method)).ToList();
		}

		public void OpenUri(string uri)
		{
			foreach (KeyValuePair<DeepLinkAttribute, MethodInfo> handler in m_Handlers)
			{
				string link = handler.Key.Uri;
				if (!uri.StartsWith(link, StringComparison.OrdinalIgnoreCase) || (uri.Length > link.Length && uri[link.Length] != SLASH))
				{
					continue;
				}

				string path = uri.Substring(link.Length).Trim(SLASH);
				object[] arguments = handler.Key.KeepPath ? new object[] { path }
					: ConvertSegments(handler.Value.GetParameters(), path.Split(SLASH, StringSplitOptions.RemoveEmptyEntries));
				if (arguments != null)
				{
					handler.Value.Invoke(null, arguments);
					return;
				}
			}
		}

		/// <summary>
		/// The segments as the parameters' types (string or bool), or null when they do not fit.
		/// </summary>
		private static object[] ConvertSegments(ParameterInfo[] parameters, string[] segments)
		{
			if (parameters.Length != segments.Length)
			{
				return null;
			}

			object[] arguments = new object[segments.Length];
			for (int i = 0; i < segments.Length; i++)
			{
				bool flag;
				if (parameters[i].ParameterType == typeof(string))
				{
					arguments[i] = segments[i];
				}
				else if (parameters[i].ParameterType == typeof(bool) && bool.TryParse(segments[i], out flag))
				{
					arguments[i] = flag;
				}
				else
				{
					return null;
				}
			}
			return arguments;
		}
	}
}
