using UnityEngine;
using System.Collections.Generic;
using System;
using TelraTia;
using TelraTia.Extensions;

/// <summary>
/// Handles the Nice Cat 'Rate This App' Popup.
/// </summary>
public class CustomRateThisAppView : RateThisAppView
{
    /// <summary>
    /// None of these four constants is read.
    /// </summary>
    public const string FLURRY_CLICK_LANDANO_EMAIL_US_MESSAGE = "RATE_APP_POPUP_EMAIL_US_BUTTON";
    public const string RATE_APP_EVENT = "Rate this App";
    public const string EMAIL_EVENT = "Email Us";
	public const string NEVER_RATE_EVENT = "Never Rate";

    //Button IDs, need to manually set these in Unity inspector for both Close Button and the Yes / No Buttons.
    private enum eButtonIds : int
    {
        /// <summary>
        /// Values must match m_UIButtonID on the buttons in the inspector; OnNotify casts that ID
        /// straight to this enum.
        /// </summary>
        RATE = 0,
        EMAIL_US = 1,
        CLOSE = 2,
    }

	/// <summary>
	/// Set when the store rating flow is launched; the next resume closes the popup.
	/// </summary>
	private bool m_IsRating = false;
    private void OnApplicationPause(bool isPausing)
    {
        if (!isPausing)
        {
            if (m_IsRating)
            {
				m_IsRating = false;
                // Closing on resume keeps the popup from still being shown after the player
                // returns from rating.
                CloseView();
            }
        }
    }

    #region View

    /// <summary>
    /// Method called when the view has finished loading.  At this point it is safe to send event messages.
    /// </summary>
    /// <param name="parameters"></param>
    public override void OnViewLoaded(Dictionary<string, object> parameters)
    {
        base.OnViewLoaded(parameters);
        Telemetry.RateThisApprateapppopup_Served();
    }

    /// <summary>
    /// Method called when the view has focus.
    /// </summary>
    /// <param name="parameters"></param>
    public override void GainFocus(Dictionary<string, object> parameters)
    {
        base.GainFocus(parameters);

        //If AGE GATE enabled and FROM AGE GATE ACTION SUCCESS.
        if (GameConstants.AGE_GATE_ENABLED &&
            parameters.ValueEquals("FROM", "AGE_GATE_POPUP") &&
            parameters.ValueEquals("ACTION", "SUCCESS") &&
            parameters.ContainsKey("PARAMETER"))
        {
            // The age gate hands back the eButtonIds sent in GO_TO_AGE_GATE; any other type here
            // makes the cast throw.
            eButtonIds buttonPressed = (eButtonIds)parameters["PARAMETER"];
            if (buttonPressed == eButtonIds.RATE)
            {
                RateBtnSuccess();
            }
            else if (buttonPressed == eButtonIds.EMAIL_US)
            {
                EmailUsBtnSuccess();
            }
        }
    }

    #endregion

    #region ISubject

    /// <summary>
    /// Check if anything has been fired.
    /// </summary>
	/// <param name="aSubject">Subject calling this method.</param>
	/// <param name="aArgs">Enum describing the state of the button.</param>
    public override void OnNotify(ISubject aSubject, object aArgs)
    {
        // The cast assumes aArgs is always a ButtonState for UIButton notifications; a null or
        // other type throws.
        if (aSubject is UIButton && (ButtonComponent.ButtonState)aArgs == ButtonComponent.ButtonState.ButtonFire)
        {
            switch ((eButtonIds)(aSubject as UIButton).m_UIButtonID)
            {
                case eButtonIds.RATE:
                    RateBtnClicked();
                    break;
                case eButtonIds.EMAIL_US:
                    EmailUsBtnClicked();
                    break;
                case eButtonIds.CLOSE:
                    // Only telemetry; the close itself is expected to come from the base view or
                    // the button's own flow.
                    Telemetry.RateThisApprateapppopup_Cancel();
                    break;
                default:
                    break;
            }
        }
    }

	#endregion

    #region protected methods

    /// <summary>
    /// Method called when the view has finished opening.
    /// </summary>
    protected override void OnViewOpened()
    {
        base.OnViewOpened();
		// Subscribed while open and removed in OnViewClosed, so a closed popup does not log email
		// results.
		SharingManager.Instance.m_SharingResult += SharingResult;
    }

    /// <summary>
    /// Method called when the view is closing.
    /// </summary>
    protected override void OnViewClosed()
    {
        base.OnViewClosed();
		SharingManager.Instance.m_SharingResult -= SharingResult;
    }

    /// <summary>
    /// Handles the Rate Button press.
    /// </summary>
    protected virtual void RateBtnClicked()
    {
        //If AGE GATE enabled, redirect to Age Gate to validate first.
        if (GameConstants.AGE_GATE_ENABLED)
        {
            Dictionary<string, object> ageGateParameters = new Dictionary<string, object>()
            {
                {"PARAMETER", eButtonIds.RATE}
            };
            FlowManager.Instance.TriggerAction("GO_TO_AGE_GATE", ageGateParameters);
        }
        //Otherwise, rate the App.
        else
        {
            RateBtnSuccess();
        }
    }

    /// <summary>
    /// Rate the App.
    /// </summary>
    protected virtual void RateBtnSuccess()
    {
        // Logged before the rate flow, so it counts presses, not completed ratings.
        Telemetry.RateThisApprateapppopup_Rate();

		// Must be set before HandleRateItPressed, which may pause the app before returning.
		m_IsRating = true;
        SingletonComponent<RateThisAppManager>.Instance.HandleRateItPressed();
    }

    /// <summary>
    /// Handles the Email Us Button press.
    /// </summary>
    protected virtual void EmailUsBtnClicked()
    {
        //Telemetry - Tap on email button
        Telemetry.RateThisApprateapppopup_Email_Tap();
        
        //If AGE GATE enabled, redirect to Age Gate to validate first.
        if (GameConstants.AGE_GATE_ENABLED)
        {
            //Telemetry - If the age gate overlay was displayed instead.
            Telemetry.RateThisApprateapppopup_Email_Numbercodeserved();

            Dictionary<string, object> ageGateParameters = new Dictionary<string, object>()
            {
                {"PARAMETER", eButtonIds.EMAIL_US}
            };
            FlowManager.Instance.TriggerAction("GO_TO_AGE_GATE", ageGateParameters);
        }
        //Otherwise, redirect to native way to send email to support.
        else
        {
            EmailUsBtnSuccess();
        }
    }

    /// <summary>
    /// Send an email to support after success filling the age gate.
    /// </summary>
    protected virtual void EmailUsBtnSuccess()
    {
        if (SharingManager.Instance.CanSendEmail())
        {
            EmailData data = new EmailData();
            data.Receivers = "support@app-support.example";
            data.Subject = LocalizationManager.Instance.GetLocalizedString("RATE_THIS_APP_EMAIL_SUBJECT");
            SharingManager.Instance.SendEmail(data);
        }
        else
        {
            Utils.ShowNativePopup(LocalizationManager.Instance.GetLocalizedString("EMAIL_ERROR_TITLE"),
                                            LocalizationManager.Instance.GetLocalizedString("EMAIL_ERROR_MSG"),
											LocalizationManager.Instance.GetLocalizedString("CANCEL_BUTTON_MSG"), null, null);
        }

        // Closes on both paths, including after the error popup.
        CloseView();
    }

    /// <summary>
    /// Triggers the deletion of this popup.
    /// </summary>
    protected void CloseView()
    {
        FlowManager.Instance.TriggerAction("CLOSE");
    }

	private void SharingResult(SharingManager.sSharingDelegate result)
	{
		// Only a sent email is logged; cancels and failures are ignored.
		if (result.result == SharingManager.eResult.SR_EMAIL_SENT)
		{
			Telemetry.RateThisApprateapppopup_Email_Sent();
		}
	}
	#endregion
}
