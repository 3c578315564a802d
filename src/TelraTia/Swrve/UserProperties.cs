/*
 * Exposes the Swrve telemetry service's user properties as a static property, fetched again on
 * each read rather than cached here.
 */
using TelraTia.Telemetry.Services;
using System.Collections.Generic;
using UnityEngine;

namespace TelraTia.Swrve
{
    public static class UserProperties
    {
        public static Dictionary<string, string> UserInfo { get { return GetUserProperties(); } }

        private static Dictionary<string, string> GetUserProperties()
        {
            return SwrveTelemetryService.UserProperties;
        }
    }
}
