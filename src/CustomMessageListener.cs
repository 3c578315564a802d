/*
 * Pauses the game and turns off touch handling while a Swrve message is shown, then on dismiss
 * restores only what it changed itself, tracked by two flags.
 */
using Swrve.Messaging;

public class CustomMessageListener : ISwrveMessageListener
{
    bool disabledTouchesBySwrve = false;
    bool isPausedBySwrve = false;

    public void OnShow(SwrveMessageFormat format)
    {
        if (!PauseManager.Instance.IsPaused)
        {
            // Set only when this listener did the pausing, so OnDismiss never resumes a pause made
            // elsewhere.
            isPausedBySwrve = true;
            PauseManager.Instance.Pause();
        }

        if (SingletonComponent<TouchManager>.Instance.IsHandlingTouches)
        {
            disabledTouchesBySwrve = true;
            SingletonComponent<TouchManager>.Instance.IsHandlingTouches = false;
        }
    }

    public void OnShowing(SwrveMessageFormat format)
    {
    }

    public void OnDismiss(SwrveMessageFormat format)
    {
        if (isPausedBySwrve)
        {
            isPausedBySwrve = false;
            PauseManager.Instance.Resume();
        }

        if (disabledTouchesBySwrve)
        {
            disabledTouchesBySwrve = false;
            SingletonComponent<TouchManager>.Instance.IsHandlingTouches = true;
        }
    }
}
