using System.Collections.Generic;
using System.Net.Http;

namespace TelraTia.Core.Compatibility.LegacyWrappers
{
	/// <summary>
	/// The engine's legacy web request, sent through .NET's HTTP client: a POST of the data when
	/// there is data, else a GET, with the headers given.
	/// </summary>
	public class WWW
	{
		private static readonly HttpClient s_Client = new HttpClient();

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url);
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
			}
			foreach (KeyValuePair<string, string> header in headers)
			{
				// Content headers such as Content-Type belong to the body, not to the request.
				if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value) && request.Content != null)
				{
					request.Content.Headers.Remove(header.Key);
					request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
				}
			}
			s_Client.SendAsync(request);
		}
	}
}
