/*
 * Flattens ad configuration objects into ordered key-value lists whose keys are the JSON field
 * names. ToList on a whole config emits the global settings and nests the Default ad entry. That
 * entry is converted by the per-entry ToList into a single pair keyed by its Location.
 * SaveNewConfig uses this to write an empty config as JSON to a given path.
 */
using Advertisement;
using TelraTia.AdvertisementHelperModule;
using System.Collections;
using System.Collections.Generic;

namespace TelraTia.Swrve.Advertisements
{
    public class SwrveAdConfig : AdConfig
    {
        private const string CONFIG_PATH = "Resources/Configs/SwrveAdvertisements.json";

        #region Config Keys

        /// <summary>
        /// These strings are written verbatim, so changing one changes the field name produced.
        /// </summary>
        class EntryConfigKeys
        {
            public const string ENABLED = "Enabled";
            public const string ID = "Id";
            public const string LOCATION = "Location";
            public const string PAID_FREQUENCY = "PaidFrequency";
            public const string PRIORITY = "Priority";
            public const string UNPAID_FREQUENCY = "UnpaidFrequency";
        }

        class GlobalConfigKeys
        {
            public const string ALWAYS_SHOW_LOCATIONS = "AlwaysShowLocations";
            public const string ENABLED = "Enabled";
            public const string IGNORE_FREQUENCIES = "IgnoreFrequencies";
            public const string INTERSITIALS_FIRST_RUN = "IntersitialsFirstRun";
            public const string INTERSTITIALS_TIME_INTERVAL = "InterstitialsTimeInterval";
            public const string LOCATIONS = "Locations";
            public const string PARAMETERS = "Parameters";
            public const string SHOW_ADS_BEFORE_FREE_LOOP = "ShowAdsBeforeFreeLoop";
            public const string TIMED_LOCATIONS = "TimedLocations";
            public const string USE_ADVERTISMENT_BUTTON = "UseAdvertismentButton";
        }

        #endregion

        /// <summary>
        /// Builds the top-level pairs for a whole config, with its Default ad entry placed under
        /// the Locations key.
        /// </summary>
        public static List<KeyValuePair<string, object>> ToList(AdConfig.Entry configFile)
        {
            // Only the ad stored under the Default key is converted, and no other entries in Ads
            // appear in the output.
            AdConfig.AdEntry ads = configFile.Ads["Default"].ConvertTo<AdConfig.AdEntry>();
            // Copies each element of the Parameters array into an ArrayList created with the same
            // capacity.
            ArrayList parameters = new ArrayList(configFile.Parameters.Length);

            for (var i = 0; i < configFile.Parameters.Length; i++)
            {
                parameters.Add(configFile.Parameters[i]);
            }

            // The pairs are listed in alphabetical key order, and a list, unlike a dictionary,
            // fixes that order.
            return new List<KeyValuePair<string, object>>()
            {
                new KeyValuePair<string, object>(GlobalConfigKeys.ALWAYS_SHOW_LOCATIONS, configFile.AlwaysShowLocations),
                new KeyValuePair<string, object>(GlobalConfigKeys.ENABLED, configFile.Enabled),
                new KeyValuePair<string, object>(GlobalConfigKeys.IGNORE_FREQUENCIES, configFile.IgnoreFrequencies),
                new KeyValuePair<string, object>(GlobalConfigKeys.INTERSITIALS_FIRST_RUN, configFile.IntersitialsFirstRun),
                new KeyValuePair<string, object>(GlobalConfigKeys.INTERSTITIALS_TIME_INTERVAL, configFile.InterstitialsTimeInterval),
                new KeyValuePair<string, object>(GlobalConfigKeys.LOCATIONS, ToList(ads)),
                new KeyValuePair<string, object>(GlobalConfigKeys.PARAMETERS, parameters),
                new KeyValuePair<string, object>(GlobalConfigKeys.SHOW_ADS_BEFORE_FREE_LOOP, configFile.ShowAdsBeforeFreeLoop),
                new KeyValuePair<string, object>(GlobalConfigKeys.TIMED_LOCATIONS, configFile.TimedLocations),
            };
        }

        public static List<KeyValuePair<string, object>> ToList(AdConfig.AdEntry configEntry)
        {
            var entry = new List<KeyValuePair<string, object>>()
            {
                new KeyValuePair<string, object>(EntryConfigKeys.ENABLED, configEntry.Enabled),
                new KeyValuePair<string, object>(EntryConfigKeys.ID, configEntry.Id),
                new KeyValuePair<string, object>(EntryConfigKeys.LOCATION, configEntry.Location),
                new KeyValuePair<string, object>(EntryConfigKeys.PAID_FREQUENCY, configEntry.PaidFrequency),
                new KeyValuePair<string, object>(EntryConfigKeys.PRIORITY, configEntry.Priority),
                new KeyValuePair<string, object>(EntryConfigKeys.UNPAID_FREQUENCY, configEntry.UnpaidFrequency)
            };

            // The entry's fields become a list that is wrapped as the value of one pair keyed by
            // the entry's Location. For example, Location MainMenu yields [(MainMenu, [Enabled,
            // Id, Location, ...])].
            return new List<KeyValuePair<string, object>>()
            {
                new KeyValuePair<string, object>(configEntry.Location, entry),
            };
        }

        private static void SaveNewConfig(string filePath)
        {
            // Encodes the list built from AdConfig.Entry.Empty and overwrites any file at filePath
            // with it.
            string text = JsonUtilities.LandanoJson.jsonEncode(ToList(AdConfig.Entry.Empty), true);
            System.IO.File.WriteAllText(filePath, text);
        }
    }
}
