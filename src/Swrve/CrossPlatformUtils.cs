/*
 * Builds a WWW request from a URL, an encoded body and a header dictionary.
 */
using System.Collections.Generic;
using TelraTia.Core.Compatibility.LegacyWrappers;

namespace Swrve
{
    public static class CrossPlatformUtils
    {
        public static WWW MakeWWW(string url, byte[] encodedData, Dictionary<string, string> headers)
        {
            return new WWW(url, encodedData, headers);
        }
    }
}
