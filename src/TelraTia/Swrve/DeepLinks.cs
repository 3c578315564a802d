/*
 * Hands a URI to the DeepLinkManager singleton to open.
 */
using UnityEngine;

namespace TelraTia.Swrve
{
    public class DeepLinks
    {
        public void HandleUri(string uri)
        {
            SingletonComponent<Utilities.DeepLinks.DeepLinkManager>.Instance.OpenUri(uri);
        }
    }
}
