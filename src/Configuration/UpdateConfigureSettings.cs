using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;

using UserSettings = Torritix.Asimov.UserSettings.Configuration;
using Torritix.DCU.CLI.Log;

namespace Torritix.DCU.CLI.Configuration
{
    /// <summary>
    /// Checks the value of each configure option and stores it in the user settings
    /// </summary>
    public class UpdateConfigureSettings : ConfigureSettings
    {
        /// <summary>
        /// The name of the file that settings are exported to
        /// </summary>
        public const string EXPORT_FILE_NAME = "TorritixCommandUpdateSettings.xml";

        /// <summary>
        /// Sets whether advanced driver restore is on
        /// </summary>
        /// <param name="value">enable or disable</param>
        /// <param name="option">The option name</param>
        public void SetAdvancedDriverRestoreValues(string value, string option)
        {
            UserSettings.Settings.AdvancedDriverRestore.Enabled = IsEnabled(value, "-" + option);
        }

        /// <summary>
        /// Sets the driver library location of advanced driver restore
        /// </summary>
        /// <param name="value">The location</param>
        /// <param name="key">The option key</param>
        public void SetAdvancedDriverRestoreLocation(string value, string key)
        {
            UserSettings.Settings.AdvancedDriverRestore.DriverLibraryLocation = ToLocation(value, key);
        }

        /// <summary>
        /// Sets what a scheduled run does
        /// </summary>
        /// <param name="option">The option name</param>
        /// <param name="value">A name of the automation modes</param>
        public void SetScheduleAction(string option, string value)
        {
            if (!ValidateOptions<UserSettings.Constants.AutomationModes>(value))
            {
                Refuse(INVALID_SCHEDULE_ACTION, "-" + option, value);
            }

            UserSettings.Settings.Schedule.AutomationMode = Enum.Parse<UserSettings.Constants.AutomationModes>(value, true);
        }

        /// <summary>
        /// Sets a daily schedule
        /// </summary>
        /// <param name="value">The time, as HH:mm</param>
        public void SetScheduleDaily(string value)
        {
            SetSchedule(UserSettings.Constants.ScheduleTypes.Daily, "-scheduleDaily", new[] { value });
        }

        /// <summary>
        /// Sets a weekly schedule
        /// </summary>
        /// <param name="values">The day and the time</param>
        public void SetScheduleWeekly(string[] values)
        {
            SetSchedule(UserSettings.Constants.ScheduleTypes.Weekly, "-scheduleWeekly", values);
        }

        /// <summary>
        /// Sets a monthly schedule
        /// </summary>
        /// <param name="values">The week, the day and the time</param>
        public void SetScheduleMonthly(string[] values)
        {
            SetSchedule(UserSettings.Constants.ScheduleTypes.Monthly, "-scheduleMonthly", values);
        }

        /// <summary>
        /// Lets the framework decide when updates are looked for
        /// </summary>
        public void SetScheduleAuto()
        {
            UserSettings.Settings.Schedule.ScheduleType = UserSettings.Constants.ScheduleTypes.Auto;
        }

        /// <summary>
        /// Looks for updates only when the user asks
        /// </summary>
        public void SetScheduleManual()
        {
            UserSettings.Settings.Schedule.ScheduleType = UserSettings.Constants.ScheduleTypes.Manual;
        }

        /// <summary>
        /// Sets whether the user consents to share data
        /// </summary>
        /// <param name="value">enable or disable</param>
        /// <param name="key">The option key</param>
        public void SetUserConsentValues(string value, string key)
        {
            UserSettings.Settings.General.UserConsent = IsEnabled(value, key);
        }

        /// <summary>
        /// Sets whether the settings are locked
        /// </summary>
        /// <param name="value">enable or disable</param>
        /// <param name="option">The option name</param>
        public void EnableDisableLock(string value, string option)
        {
            UserSettings.Settings.General.LockSettings = IsEnabled(value, "-" + option);
        }

        /// <summary>
        /// Sets whether update notifications are shown
        /// </summary>
        /// <param name="value">enable or disable</param>
        /// <param name="key">The option key</param>
        public void EnableDisableNotification(string value, string key)
        {
            UserSettings.Settings.General.UpdatesNotification = IsEnabled(value, key);
        }

        /// <summary>
        /// Sets how often a failed update is tried again
        /// </summary>
        /// <param name="value">A whole number from 1 to 3</param>
        public void SetMaximumRetryAttempts(string value)
        {
            UserSettings.Settings.General.MaxRetry = ToNumber(value, "-maxRetry", 1, 3);
        }

        /// <summary>
        /// Sets whether the custom proxy is used
        /// </summary>
        /// <param name="values">enable or disable</param>
        public void SetCustomProxyFlagValue(string[] values)
        {
            UserSettings.Settings.General.CustomProxySettings.Enabled = IsEnabled(string.Join(",", values), "-customProxy");
        }

        /// <summary>
        /// Sets whether the proxy needs a user name and password
        /// </summary>
        /// <param name="value">enable or disable</param>
        public void SetProxyAuthenticationValue(string value)
        {
            UserSettings.Settings.General.CustomProxySettings.Authentication = IsEnabled(value, "-proxyAuthentication");
        }

        /// <summary>
        /// Sets the proxy host, or clears it when empty
        /// </summary>
        /// <param name="value">The host</param>
        public void SetCustomProxyHostValue(string value)
        {
            UserSettings.Settings.General.CustomProxySettings.Host = ToText(value);
        }

        /// <summary>
        /// Sets the proxy port, or clears it when empty
        /// </summary>
        /// <param name="values">One number from 1 to 65535</param>
        public void SetProxyPortValue(string[] values)
        {
            string value = string.Join(",", values);
            UserSettings.Settings.General.CustomProxySettings.Port = string.IsNullOrWhiteSpace(value) ? 0 : ToNumber(value, "-proxyPort", 1, 65535);
        }

        /// <summary>
        /// Sets the proxy user name, or clears it when empty
        /// </summary>
        /// <param name="value">The user name</param>
        public void SetProxyUserName(string value)
        {
            UserSettings.Settings.General.CustomProxySettings.UserName = ToText(value);
        }

        /// <summary>
        /// Sets the proxy password, or clears it when empty
        /// </summary>
        /// <param name="value">The password</param>
        public void SetProxyPassword(string value)
        {
            UserSettings.Settings.General.CustomProxySettings.Password = ToText(value);
        }

        /// <summary>
        /// Sets the proxy password typed at the prompt, or clears it when empty
        /// </summary>
        /// <param name="value">The password</param>
        public void SetSecureProxyPassword(SecureString value)
        {
            UserSettings.Settings.General.CustomProxySettings.Password = new NetworkCredential(string.Empty, value).Password;
        }

        /// <summary>
        /// Sets the BIOS password, or clears it when empty
        /// </summary>
        /// <param name="value">The password</param>
        public void SetBiosCredential(string value)
        {
            UserSettings.Settings.General.BiosPassword = ToText(value);
        }

        /// <summary>
        /// Sets the BIOS password typed at the prompt, or clears it when empty
        /// </summary>
        /// <param name="value">The password</param>
        public void SetBiosCredentialForSecureCommands(SecureString value)
        {
            UserSettings.Settings.General.BiosPassword = new NetworkCredential(string.Empty, value).Password;
        }

        /// <summary>
        /// Sets whether BitLocker is suspended for BIOS updates
        /// </summary>
        /// <param name="value">enable or disable</param>
        /// <param name="key">The option key</param>
        public void SetAutoSuspendBitLockerValue(string value, string key)
        {
            UserSettings.Settings.General.AutoSuspendBitLocker = IsEnabled(value, key);
        }

        /// <summary>
        /// Sets the catalog locations
        /// </summary>
        /// <param name="values">The locations</param>
        /// <param name="key">The option key</param>
        public void SetSourceLocation(string[] values, string key)
        {
            if (values.Any(string.IsNullOrWhiteSpace))
            {
                Refuse(INVALID_OPTION_VALUES, key, string.Join(";", values));
            }

            UserSettings.Settings.General.CatalogLocations = values;
        }

        /// <summary>
        /// Sets whether the default source location is used
        /// </summary>
        /// <param name="value">enable or disable</param>
        /// <param name="key">The option key</param>
        public void SetDefaultSourceLocation(string value, string key)
        {
            UserSettings.Settings.General.DefaultSourceLocation = IsEnabled(value, key);
        }

        /// <summary>
        /// Sets the folder updates are downloaded to
        /// </summary>
        /// <param name="value">The folder</param>
        public void ConfigureDownloadLocation(string value)
        {
            UserSettings.Settings.General.DownloadLocation = ToLocation(value, "-downloadLocation");
        }

        /// <summary>
        /// Sets the update types looked for
        /// </summary>
        /// <param name="values">Names of the update types</param>
        public void AssignUpdateTypeValues(string[] values)
        {
            UserSettings.Settings.UpdateFilter.UpdateTypes = ToFilter<UserSettings.Constants.UpdateTypes>(values, "-updateType");
        }

        /// <summary>
        /// Sets the update severities looked for
        /// </summary>
        /// <param name="values">Names of the severities</param>
        public void AssignRecommendedLevelValues(string[] values)
        {
            UserSettings.Settings.UpdateFilter.UpdateSeverities = ToFilter<UserSettings.Constants.UpdateSeverities>(values, "-updateSeverity");
        }

        /// <summary>
        /// Sets the device categories looked for
        /// </summary>
        /// <param name="values">Names of the device categories</param>
        public void AssignDeviceCategoryValues(string[] values)
        {
            UserSettings.Settings.UpdateFilter.DeviceCategories = ToFilter<UserSettings.Constants.DeviceCategories>(values, "-updateDeviceCategory");
        }

        /// <summary>
        /// Sets whether the restart may be deferred
        /// </summary>
        /// <param name="value">enable or disable</param>
        /// <param name="key">The option key</param>
        public void EnableDisableRestartDeferral(string value, string key)
        {
            UserSettings.Settings.Schedule.RestartDeferral = IsEnabled(value, key);
        }

        /// <summary>
        /// Sets the hours between restart reminders
        /// </summary>
        /// <param name="value">A whole number from 1 to 99</param>
        public void SetDeferralRestartInterval(string value)
        {
            UserSettings.Settings.Schedule.RestartDeferralInterval = ToNumber(value, "-deferralRestartInterval", 1, 99);
        }

        /// <summary>
        /// Sets how often the restart may be deferred
        /// </summary>
        /// <param name="value">A whole number from 1 to 9</param>
        public void SetDeferralRestartCount(string value)
        {
            UserSettings.Settings.Schedule.RestartDeferralCount = ToNumber(value, "-deferralRestartCount", 1, 9);
        }

        /// <summary>
        /// Sets whether the installation may be deferred
        /// </summary>
        /// <param name="value">enable or disable</param>
        /// <param name="key">The option key</param>
        public void EnableDisableAdvanceDeferUpdates(string value, string key)
        {
            UserSettings.Settings.Schedule.InstallDeferral = IsEnabled(value, key);
        }

        /// <summary>
        /// Sets the hours between installation reminders
        /// </summary>
        /// <param name="value">A whole number from 1 to 99</param>
        public void SetDeferralInstallInterval(string value)
        {
            UserSettings.Settings.Schedule.InstallDeferralInterval = ToNumber(value, "-deferralInstallInterval", 1, 99);
        }

        /// <summary>
        /// Sets how often the installation may be deferred
        /// </summary>
        /// <param name="value">A whole number from 1 to 9</param>
        public void SetDeferralInstallCount(string value)
        {
            UserSettings.Settings.Schedule.InstallDeferralCount = ToNumber(value, "-deferralInstallCount", 1, 9);
        }

        /// <summary>
        /// Writes the current settings to the export file in a folder
        /// </summary>
        /// <param name="folder">The folder</param>
        public void ExportSettings(string folder)
        {
            if (!Directory.Exists(folder))
            {
                Refuse(INVALID_OPTION_VALUES, "-exportSettings", folder, ReturnCodes.ConfigureExportSettingsError);
            }

            try
            {
                UserSettings.Settings.Export(Path.Combine(folder, EXPORT_FILE_NAME));
            }
            catch (Exception ex)
            {
                CliLog.LogDebug(ex.Message, ex);
                Refuse("Unable to export settings", "-exportSettings", folder, ReturnCodes.ConfigureExportSettingsError);
            }
        }

        /// <summary>
        /// Reads the settings from an exported file
        /// </summary>
        /// <param name="file">The file</param>
        public void ImportSettings(string file)
        {
            if (!File.Exists(file))
            {
                Refuse(INVALID_FILE_PROVIDED, "-importSettings", file, ReturnCodes.ConfigureImportSettingsError);
            }
            else if (string.IsNullOrWhiteSpace(File.ReadAllText(file)))
            {
                Refuse(EMPTY_FILE_PROVIDED, "-importSettings", file, ReturnCodes.ConfigureImportSettingsError);
            }

            try
            {
                UserSettings.Settings.Import(file);
            }
            catch (Exception ex)
            {
                CliLog.LogDebug(ex.Message, ex);
                Refuse("Not a settings file", "-importSettings", file, ReturnCodes.ConfigureImportSettingsError);
            }
        }

        /// <summary>
        /// Puts every setting back to its default
        /// </summary>
        public void RestoreDefaultSettings()
        {
            UserSettings.Settings.RestoreDefaults();
        }

        /// <summary>
        /// Stores a schedule after checking its week, day and time
        /// </summary>
        /// <param name="type">The kind of schedule</param>
        /// <param name="key">The option key</param>
        /// <param name="values">The week, day and time, as many as the kind takes</param>
        private void SetSchedule(UserSettings.Constants.ScheduleTypes type, string key, string[] values)
        {
            // Daily takes the time, weekly the day and time, monthly the week, day and time.
            int parts = type - UserSettings.Constants.ScheduleTypes.Daily + 1;
            string value = string.Join(",", values);
            if (values.Length != parts)
            {
                Refuse(INVALID_OPTION_VALUES, key, value);
            }
            else if (parts == 3 && !ScheduleConfiguration.weekNumberDict.ContainsKey(values[0]))
            {
                Refuse(INVALID_WEEK_OPTION_PROVIDED, key, value);
            }
            else if (parts > 1 && !ScheduleConfiguration.weekDaysDict.ContainsKey(values[parts - 2]))
            {
                Refuse(INVALID_DAY_OPTION_PROVIDED, key, value);
            }
            else if (!ScheduleConfiguration.TimeOptions.Contains(values[parts - 1]))
            {
                Refuse(INVALID_TIME_OPTION_PROVIDED, key, value);
            }

            if (parts == 3)
            {
                UserSettings.Settings.Schedule.WeekOfMonth = ScheduleConfiguration.weekNumberDict[values[0]];
            }

            if (parts > 1)
            {
                UserSettings.Settings.Schedule.Day = ScheduleConfiguration.weekDaysDict[values[parts - 2]];
            }

            UserSettings.Settings.Schedule.Time = values[parts - 1];
            UserSettings.Settings.Schedule.ScheduleType = type;
        }

        /// <summary>
        /// Reads enable or disable, in any case
        /// </summary>
        /// <param name="value">The value</param>
        /// <param name="key">The option key</param>
        /// <returns>True for enable</returns>
        private static bool IsEnabled(string value, string key)
        {
            if (!"enable".Equals(value, StringComparison.InvariantCultureIgnoreCase) && !"disable".Equals(value, StringComparison.InvariantCultureIgnoreCase))
            {
                Refuse(INVALID_OPTION_VALUES, key, value);
            }

            return "enable".Equals(value, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Reads a whole number within a range
        /// </summary>
        /// <param name="value">The value</param>
        /// <param name="key">The option key</param>
        /// <param name="minimum">The smallest number allowed</param>
        /// <param name="maximum">The largest number allowed</param>
        /// <returns>The number</returns>
        private static int ToNumber(string value, string key, int minimum, int maximum)
        {
            if (!int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out int number) || number < minimum || number > maximum)
            {
                Refuse(INVALID_OPTION_VALUES, key, value);
            }

            return number;
        }

        /// <summary>
        /// Reads a location that must not be blank
        /// </summary>
        /// <param name="value">The value</param>
        /// <param name="key">The option key</param>
        /// <returns>The location</returns>
        private static string ToLocation(string value, string key)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                Refuse(INVALID_OPTION_VALUES, key, value);
            }

            return value;
        }

        /// <summary>
        /// Reads a text that a blank value clears
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>The text, or empty when blank</returns>
        private static string ToText(string value)
        {
            return string.IsNullOrWhiteSpace(value) ? string.Empty : value;
        }

        /// <summary>
        /// Reads a list of names of an enum
        /// </summary>
        /// <typeparam name="T">The enum</typeparam>
        /// <param name="values">The names</param>
        /// <param name="key">The option key</param>
        /// <returns>The members named</returns>
        private T[] ToFilter<T>(string[] values, string key) where T : struct, Enum
        {
            if (!ValidateOptions<T>(values))
            {
                Refuse(INVALID_OPTION_VALUES, key, string.Join(",", values));
            }

            return values.Select(value => Enum.Parse<T>(value, true)).ToArray();
        }

        /// <summary>
        /// Prints why a value is refused and ends the process
        /// </summary>
        /// <param name="message">The message</param>
        /// <param name="key">The option key</param>
        /// <param name="value">The value</param>
        /// <param name="code">The return code</param>
        private static void Refuse(string message, string key, string value, ReturnCodes code = ReturnCodes.ParseInvalidOptionDataError)
        {
            CliLog.LogInfo(message + ": '" + key + "=" + value + "'.", true);
            Program.Exit(code);
        }
    }
}
