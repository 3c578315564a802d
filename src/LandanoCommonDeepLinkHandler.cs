using TelraTia.AgeGates;
using TelraTia.Utilities.DeepLinks;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LandanoCommonDeepLinkHandler : IDeepLinkHandler
{
    #region Constants

    private const string GO_TO_STORE_ACTION = "GO_TO_STORE";
    private const string PACK_NAME_KEY = "PACK_NAME";
    private const string URL_FORMAT = "{0}://{1}";
    private const char SLASH = '/';

    #endregion

    #region DeepLinks

    private static class DeepLinks
    {
        private const string SCHEME = "landano://";

        public const string OPEN_URL = SCHEME + "OpenURL";
        public const string OPEN_URL_WITH_AGE_GATE = SCHEME + "OpenUrlWithAgeGate";
        public const string RATE_THIS_APP = SCHEME + "RateThisApp";
        public const string TRIGGER_ACTION = SCHEME + "TriggerAction";
        public const string OPEN_STORE = SCHEME + "OpenStore";
        public const string OPEN_STORE_TO_PACK = SCHEME + "OpenStoreToPack";
    }

    #endregion

    #region Parameters
    
    private static readonly char[] SPLIT_CHARS = new char[] { SLASH };
    /// <summary>
    /// Any other protocol is dropped by OpenUrl without opening anything.
    /// </summary>
    private static readonly List<string> VALID_URL_PROTOCOLS = new List<string>()
    {
        "http",
        "https"
    };
    
    #endregion

    #region Helper Methods

    private static void OpenUrl(string protocol, string address)
    {
        // List.Contains compares case-sensitively, so "HTTP" or "Https" is rejected.
        if (VALID_URL_PROTOCOLS.Contains(protocol))
        {
            string url = string.Format(URL_FORMAT, protocol, address);
            Application.OpenURL(url);
        }
    }

    private static void OpenUrlWithAgeGate(string protocol, string address)
    {
        // The leaving message is shown, and the URL opens only when the gate raises Succeeded.
        ShowAgeGate(OpenUrl, protocol, address, true);
    }

    private static void TriggerAction(string action)
    {
        // Upper-cased so a link written as do_his_thing triggers DO_HIS_THING.
        FlowManager.Instance.TriggerAction(action.ToUpper(), null, null, LoadSceneMode.Additive);
    }

    #region Age Gates

    /// <summary>
    /// A new builder per call. The callback is attached only to Succeeded, so nothing runs if the
    /// gate is not passed.
    /// </summary>
    private static void ShowAgeGate(Action callback, bool showLeavingMessage = false)
    {
        AgeGateBuilder ageGate = new AgeGateBuilder();
        ageGate.Succeeded += callback;
        ageGate.ShowLeavingAgeGate = showLeavingMessage;
        ageGate.ShowAgeGate();
    }

    private static void ShowAgeGate(Action<string> callback, string parameter, bool showLeavingMessage = false)
    {
        // The closure captures the argument so the call can wait until the gate succeeds.
        Action action = () => callback(parameter);

        ShowAgeGate(action, showLeavingMessage);
    }

    private static void ShowAgeGate(Action<string, string> callback, string parameter1, string parameter2, bool showLeavingMessage = false)
    {
        Action action = () => callback(parameter1, parameter2);

        ShowAgeGate(action, showLeavingMessage);
    }

    #endregion

    #endregion

    #region Methods Triggered by DeepLinks

    /// <summary>
    /// Opens an external url in a browser
    /// </summary>
    /// /// <remarks>
    /// landano://OpenURL/{protocol}/{website}
    /// </remarks>
    [DeepLink(DeepLinks.OPEN_URL, true)]
    static void OpenUrlHandler(string url)
    {
        // A limit of 2 keeps the rest of the address whole. For example, "https/host/a/b" gives
        // "https" and "host/a/b". Fewer than two parts opens nothing.
        string[] urlParameters = url.Split(SPLIT_CHARS, 2, StringSplitOptions.RemoveEmptyEntries);

        if (urlParameters != null && urlParameters.Length > 1)
        {
            string protocol = urlParameters[0];
            string address = urlParameters[1];

            OpenUrl(protocol, address);
        }
    }

    /// <summary>
    /// Opens an external url in a browser with an age gate that warns that the user is headed outside of the app
    /// </summary>
    /// /// <remarks>
    /// landano://OpenUrlWithAgeGate/{protocol}/{website}
    /// </remarks>
    [DeepLink(DeepLinks.OPEN_URL_WITH_AGE_GATE, true)]
    static void OpenUrlWithAgeGateHandler(string url)
    {
        string[] urlParameters = url.Split(SPLIT_CHARS, 2, StringSplitOptions.RemoveEmptyEntries);

        // With fewer than two parts, no gate is shown and nothing opens.
        if (urlParameters.Length > 1)
        {
            string protocol = urlParameters[0];
            string address = urlParameters[1];

            OpenUrlWithAgeGate(protocol, address);
        }
    }

    /// <summary>
    /// Opens the rate this app page
    /// </summary>
    /// /// <remarks>
    /// landano://RateThisApp
    /// </remarks>
    /// <example>
    /// landano://RateThisApp
    /// </example>
    [DeepLink(DeepLinks.RATE_THIS_APP)]
    static void RateThisAppHandler()
    {
        SingletonComponent<RateThisAppManager>.Instance.HandleRateItPressed();
    }

    /// <summary>
    /// Opens an age gate then opens the rate this app page
    /// </summary>
    /// /// <remarks>
    /// landano://RateThisApp/{showAgeGate}
    /// </remarks>
    /// <example>
    /// landano://RateThisApp/true
    ///     Shows an age gate before opening an external store page
    /// landano://RateThisApp/false
    ///     Same as landano://RateThisApp/
    /// </example>
    [DeepLink(DeepLinks.RATE_THIS_APP)]
    static void RateThisAppHandlerAgeGate(bool showAgeGate)
    {
        // The gate shows the leaving message before the rating page opens.
        if (showAgeGate)
        {
            AgeGateBuilder ageGate = new AgeGateBuilder();
            ageGate.Succeeded += RateThisAppHandler;
            ageGate.ShowLeavingAgeGate = true;
            ageGate.ShowAgeGate();
        }
        else
        {
            RateThisAppHandler();
        }
    }

    /// <summary>
    /// Opens the store
    /// </summary>
    /// <remarks>
    /// landano://OpenStore
    /// </remarks>
    /// <example>
    /// landano://OpenStore
    /// </example>
    [DeepLink(DeepLinks.OPEN_STORE)]
    static void OpenStoreHandler()
    {
        TriggerActionHandler(GO_TO_STORE_ACTION);
    }

    /// <summary>
    /// Opens an age gate than opens the store
    /// </summary>
    /// /// <remarks>
    /// landano://OpenStore/{showAgeGate}
    /// </remarks>
    /// <example>
    /// landano://OpenStore/true
    ///     Shows an age gate before opening the store
    /// landano://OpenStore/false
    ///     Same as landano://OpenStore/
    /// </example>
    [DeepLink(DeepLinks.OPEN_STORE)]
    static void OpenStoreWithAgeGateHandler(bool showAgeGate)
    {
        TriggerActionWithAgeGateHandler(GO_TO_STORE_ACTION, showAgeGate);
    }

    /// <summary>
    /// Opens the store to a specific pack
    /// </summary>
    /// /// <remarks>
    /// landano://OpenStoreToPack/{pack}
    /// </remarks>
    /// <example>
    /// landano://OpenStoreToPack/blue_polish
    /// </example>
    [DeepLink(DeepLinks.OPEN_STORE_TO_PACK)]
    static void OpenStoreToPack(string pack)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        // The pack name is passed as given. Unlike TriggerAction, it is not upper-cased.
        parameters.Add(PACK_NAME_KEY, pack);
        FlowManager.Instance.TriggerAction(GO_TO_STORE_ACTION, parameters, null, LoadSceneMode.Additive);
    }

    /// <summary>
    /// Opens an age gate then opens the store to a specific pack
    /// </summary>
    /// /// <remarks>
    /// landano://OpenStoreToPack/{pack}/{showAgeGate}
    /// </remarks>
    /// <example>
    /// landano://OpenStoreToPack/blue_polish/true
    ///     Shows an age gate before opening the store
    /// landano://OpenStoreToPack/blue_polish/false
    ///     Same as landano://OpenStoreToPack/blue_polish/
    /// </example>
    [DeepLink(DeepLinks.OPEN_STORE_TO_PACK)]
    static void OpenStoreToPackWithAgeGate(string pack, bool showAgeGate)
    {
        if (showAgeGate)
        {
            // Called without showLeavingMessage, so this gate shows no leaving message, unlike the
            // URL and rate paths.
            ShowAgeGate(OpenStoreToPack, pack);
        }
        else
        {
            OpenStoreToPack(pack);
        }
    }

    /// <summary>
    /// Open the given flow action
    /// </summary>
    /// <remarks>
    /// landano://TriggerAction/{action}
    /// </remarks>
    /// <example>
    /// landano://TriggerAction/do_his_thing
    /// </example>
    [DeepLink(DeepLinks.TRIGGER_ACTION)]
    static void TriggerActionHandler(string action)
    {
        TriggerAction(action);
    }

    /// <summary>
    /// Opens an age gate then opens the given flow action
    /// </summary>
    /// /// <remarks>
    /// landano://TriggerAction/{action}/{showAgeGate}
    /// </remarks>
    /// <example>
    /// landano://TriggerAction/do_his_thing/true
    ///     Shows an age gate before opening the do his thing flow action
    /// landano://TriggerAction/do_his_thing/false
    ///     Same as landano://TriggerAction/do_his_thing/
    /// </example>
    [DeepLink(DeepLinks.TRIGGER_ACTION)]
    static void TriggerActionWithAgeGateHandler(string action, bool showAgeGate)
    {
        if (showAgeGate)
        {
            // This gate also shows no leaving message. The action is upper-cased only after the
            // gate succeeds.
            ShowAgeGate(TriggerAction, action);
        }
        else
        {
            TriggerAction(action);
        }
    }
    #endregion
}
