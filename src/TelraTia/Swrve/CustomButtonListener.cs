/*
 * Forwards Swrve custom button actions to subscribers of OnActionTriggered.
 */
using System;
using Swrve.Messaging;

namespace TelraTia.Swrve
{
    public class CustomButtonListener : ISwrveCustomButtonListener
    {
        public event Action<string> OnActionTriggered
        {
            add
            {
                // Removing before adding keeps each handler subscribed at most once, so repeated
                // subscriptions do not cause duplicate calls.
                m_OnActionTriggered -= value;
                m_OnActionTriggered += value;
            }
            remove
            {
                m_OnActionTriggered -= value;
            }
        }

        private event Action<string> m_OnActionTriggered;

        public void OnAction(string customAction)
        {
            // With no subscribers, the action is dropped.
            if (m_OnActionTriggered != null)
            {
                m_OnActionTriggered(customAction);
            }
        }
    }
}
