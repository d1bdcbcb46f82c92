using System;
using System.Text.RegularExpressions;

namespace Torritix.DCU.CLI
{
    /// <summary>
    /// The options the /configure command accepts.
    /// </summary>
    public static class Arguments
    {
        /// <summary>
        /// The lowercased names of the accepted options.
        /// </summary>
        private static readonly string[] OptionNames =
        {
            "silent", "outputlog", "advanceddriverrestore", "driverlibrarylocation",
            "scheduleaction", "scheduledaily", "scheduleweekly", "schedulemonthly", "scheduleauto", "schedulemanual",
            "userconsent", "locksettings", "updatesnotification", "maxretry",
            "customproxy", "proxyhost", "proxyport", "proxyusername", "proxypassword", "secureproxypassword", "proxyauthentication",
            "biospassword", "securebiospassword", "autosuspendbitlocker",
            "cataloglocation", "defaultsourcelocation", "downloadlocation", "exportsettings", "importsettings", "restoredefaults",
            "updatetype", "updateseverity", "updatedevicecategory",
            "systemrestartdeferral", "deferralrestartinterval", "deferralrestartcount",
            "installationdeferral", "deferralinstallinterval", "deferralinstallcount"
        };

        /// <summary>
        /// Gets the pattern an option key must match.
        /// </summary>
        /// <param name="lowercasedName">The option name without its dash, lowercased</param>
        /// <returns>The pattern, or an empty string for an unknown option</returns>
        public static string GetOptRegexPattern(string lowercasedName)
        {
            return Array.IndexOf(OptionNames, lowercasedName) < 0 ? string.Empty : "^-" + lowercasedName + "$";
        }

        /// <summary>
        /// Checks a whole option key, dash included, against a pattern, ignoring case.
        /// </summary>
        /// <param name="key">The option key</param>
        /// <param name="pattern">The pattern</param>
        /// <returns>True where the pattern is not empty and matches</returns>
        public static bool IsValidMatch(string key, string pattern)
        {
            return !string.IsNullOrEmpty(pattern) && Regex.IsMatch(key, pattern, RegexOptions.IgnoreCase);
        }
    }
}
