/*
 * An ad wrapper registered under the SwrveAdvertisements module key that passes each sorted ad
 * list to the shared SwrveAdHandler, along with the callback and the test-mode flag.
 */
using Advertisement;
using TelraTia.Advertisements;
using System.Linq;

namespace TelraTia.Swrve.Advertisements
{
    public class SwrveWrapper : AdWrapper<SwrveWrapper>
    {
        #region Constants

        private const string SWRVE_ADVERTISEMENTS_CONFIG_KEY = "SwrveAdvertisements";

        #endregion

        #region Public

        public override void Initialize()
        {
            // Set before base.Initialize so the key is in place when the base initialization runs.
            MODULE_KEY = SWRVE_ADVERTISEMENTS_CONFIG_KEY;
            base.Initialize();
        }

        #endregion

        #region Protected
        
        protected override void HandleAd(IOrderedEnumerable<AdConfig.AdEntry> sortedAds, System.Action<bool> callback)
        {
            base.HandleAd(sortedAds, callback);

            AdHandler<SwrveAdHandler>.Instance.ManageAd(sortedAds, callback, ActiveConfig.TestModeEnabled);
        }

        #endregion
    }
}
