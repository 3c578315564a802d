/*
 * A store screen that logs a StoreEntry telemetry event naming the view it was opened from, then
 * tells every StoreBuyButton below it whether to use an age gate. When focus returns with a FAILED
 * age-gate result, it closes the store. It does this either by popping back to the originating
 * view if that view is on the flow stack, or by triggering a GO_TO_ action for it. Virtual hooks
 * let subclasses add telemetry parameters or change how the store closes.
 */
using TelraTia.AgeGates;
using TelraTia.Telemetry;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TelraTia.StoreFront.Views
{
    public class StoreView : View
    {
        #region Constants

        protected const string FLOW_CLOSE_KEY = "CLOSE";
        protected const string GO_TO_PREFIX = "GO_TO_";

        private const string DUPLICATE_PARAMETER_KEY_WARNING = "Tried to overwrite parameter '{0}' for telemetry event '{1}'";
        private const string FROM_VIEW_KEY_NAME = "FromView";
        private const string STORE_ENTRY_EVENT_NAME = "StoreEntry";
        private const string AGE_GATE_RESULT_KEY = "RESULT";

        #endregion

        #region Statics

        /// <summary>
        /// Static, so every StoreView shares this one event object. LogStoreEntry clears its
        /// parameters before each use so that values from an earlier entry do not carry over.
        /// </summary>
        private static readonly TelemetryEvent m_FromViewTelemetryEvent = new TelemetryEvent(STORE_ENTRY_EVENT_NAME);

        #endregion

        #region Serialized Variables

        [Header("Store View")]
        [SerializeField] protected string m_SettingsViewKey = "SETTINGS";

        #endregion

        #region Public

        public override void OnViewLoaded(Dictionary<string, object> parameters)
        {
            base.OnViewLoaded(parameters);
            OnViewLoadedTelemetry();
            // The age-gate setting is computed once per load from FromViewKey and pushed to the
            // buttons.
            InitializeButtons(IsAgeGateEnabled());
        }

        public override void GainFocus(Dictionary<string, object> parameters)
        {
            base.GainFocus(parameters);

            //if the age gate was backed out of, then go back to the previous view
            if (parameters.ContainsKey(AGE_GATE_RESULT_KEY) && (AgeGate.eResult)parameters[AGE_GATE_RESULT_KEY] == AgeGate.eResult.FAILED)
            {
                CloseStore();
            }
        }

        #endregion

        #region Telemetry

        protected virtual void OnViewLoadedTelemetry()
        {
            LogStoreEntry();
        }

        protected virtual void LogStoreEntry()
        {
            // No event is logged when FromViewKey is null or empty.
            if (!string.IsNullOrEmpty(FromViewKey))
            {
                m_FromViewTelemetryEvent.ClearParameters();
                m_FromViewTelemetryEvent.AddParameter(FROM_VIEW_KEY_NAME, FromViewKey);
                AddCustomStoreEntryParameters();
                LandanoTelemetryWrapper.Instance.LogEvent(m_FromViewTelemetryEvent);
            }
        }

        // Allow the user to specify additional parameters for the StoreEntry event
        protected virtual void AddCustomStoreEntryParameters()
        {
            // FromView has already been added at this point, so a custom parameter named FromView
            // is rejected with a warning. For example, custom {FromView: x, Tab: y} adds only Tab.
            var existingParameters = m_FromViewTelemetryEvent.GetParameters;
            var customParameters = GetCustomStoreEntryParameters();

            if (customParameters != null && customParameters.Count > 0)
            {
                foreach (var customParameter in customParameters)
                {
                    // Add the custom parameter only if it is not already present, otherwise warn
                    if (!existingParameters.ContainsKey(customParameter.Key))
                    {
                        m_FromViewTelemetryEvent.AddParameter(customParameter.Key, customParameter.Value);
                    }
                    else
                    {
                        string warning = string.Format(DUPLICATE_PARAMETER_KEY_WARNING, customParameter.Key, m_FromViewTelemetryEvent.EventName);
                        Debug.LogWarning(warning);
                    }
                }
            }
        }

        /// <summary>
        /// The default returns null, which AddCustomStoreEntryParameters treats as no extra
        /// parameters.
        /// </summary>
        protected virtual IDictionary<string, string> GetCustomStoreEntryParameters()
        {
            return null;
        }
        
        #endregion
        
        #region Store Controls
        
        protected virtual void CloseStore()
        {
            // Close only if the view the store was opened from is already on the stack
            if (FlowManager.Instance.IsViewOnTheStack(FromViewKey))
            {
                FlowManager.Instance.TriggerAction(FLOW_CLOSE_KEY, null, null, LoadSceneMode.Additive);
            }
            // otherwise, return to the level the store was called from
            else
            {
                // For example, a FromViewKey of MAP triggers the action GO_TO_MAP.
                FlowManager.Instance.TriggerAction(GO_TO_PREFIX + FromViewKey, null, null, LoadSceneMode.Additive);
            }
        }
        
        #endregion
        
        #region Age Gate Helpers

        private void InitializeButtons(bool isAgeGateEnabled)
        {
            // Passing true includes buttons on inactive child objects, so hidden buttons get the
            // same setting.
            var buylist = GetComponentsInChildren<StoreBuyButton>(true);

            foreach (var item in buylist)
            {
                if (item != null)
                {
                    item.IsAgeGateEnabled = isAgeGateEnabled;
                }
            }
        }

        private bool IsAgeGateEnabled()
        {
            // This is a substring match: with the default SETTINGS, a FromViewKey such as
            // SETTINGS_MENU also turns the age gate off.
            return !FromViewKey.Contains(m_SettingsViewKey);
        }

        #endregion
    }
}
