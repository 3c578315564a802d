/*
 * Returns the store country code when it is exactly two uppercase letters, and otherwise falls
 * back to the device location without checking it. The value is recomputed on every read.
 */
using TelraTia.Telemetry;
using System.Linq;
using UnityEngine;

namespace TelraTia.Swrve
{
    public static class UserLocale
    {
        public static string CountryCode { get { return GetCountryCode(); } }

        private static string GetCountryCode()
        {
            string countryCode = TelemetryLocationInfo.StoreLocation;

            if (!IsValidCountryCode(countryCode))
                countryCode = TelemetryLocationInfo.DeviceLocation;

            return countryCode;
        }

        private static bool IsValidCountryCode(string countryCode)
        {
            bool isValid = false;

            if (!string.IsNullOrEmpty(countryCode))
            {
                isValid = countryCode.Length == 2;
                // For example, US passes, while us or USA fail and cause the device fallback.
                isValid &= countryCode.All(char.IsUpper);
            }

            return isValid;
        }
    }
}
