/*
 * Shows an ad by firing a Swrve named event whose name is the ad's Id, then marks the ad as
 * successful and cleans up right away.
 */
using TelraTia.Advertisements;

namespace TelraTia.Swrve.Advertisements
{
    public class SwrveAdHandler : AdHandler<SwrveAdHandler>
    {
        #region Protected

        protected override void CallService()
        {
            base.CallService();

            string adSpace = m_AdBeingProcessed.Id;

            ShowInterstitial(adSpace);

            m_AdSuccess = true;
            CleanUpHandler();
        }

        #endregion

        #region Private

        private static void ShowInterstitial(string eventName)
        {
            // The event is sent only once the Swrve component reports that it is initialized.
            if (SwrveComponent.Instance.IsInitialized)
            {
                SwrveComponent.Instance.SDK.NamedEvent(eventName);
            }
        }

        #endregion
    }
}
