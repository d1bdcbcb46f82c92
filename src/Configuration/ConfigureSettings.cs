/*
 * Applies the options of a /configure command line to the stored user settings and ends the
 * process on any rejected input. Program.Main parses the arguments, reads any secret from the
 * console, then calls ConfigureCliSettings once. That method checks the deferral option
 * combinations, drops -silent and -outputLog, and passes each remaining option's value to its
 * setter on one shared UpdateConfigureSettings object, logging each change. Rejections and
 * exceptions exit through Program.Exit, so the modified time is stamped and PersistDirtyViewItems
 * runs only when every option got through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;

using Torritix.Asimov.Logging;
using UserSettings = Torritix.Asimov.UserSettings.Configuration;
using Torritix.DCU.CLI.Log;

namespace Torritix.DCU.CLI.Configuration
{
    /// <summary>
    /// Used for to handle configure settings
    /// </summary>
    public class ConfigureSettings
    {
        /// <summary>
        /// Used to identify the message when a invalid option is provided in the configure settings command line
        /// </summary>
        public const string INVALID_OPTION_PROVIDED = "Invalid option provided";

        /// <summary>
        /// Used to identify the message when a invalid time option is provided in the configure settings command line
        /// </summary>
        public const string INVALID_TIME_OPTION_PROVIDED = "Invalid time option provided";

        /// <summary>
        /// Used to identify the message when a invalid day option is provided in the configure settings command line
        /// </summary>
        public const string INVALID_DAY_OPTION_PROVIDED = "Invalid day option provided";

        /// <summary>
        /// Used to identify the message when a invalid option values are provided in the configure settings command line
        /// </summary>
        public const string INVALID_OPTION_VALUES = "Invalid values provided for option";

        /// <summary>
        /// Used to identify the message when a invalid week option is provided in the configure settings command line
        /// </summary>
        public const string INVALID_WEEK_OPTION_PROVIDED = "Invalid week option provided";

        /// <summary>
        /// Used to identify the message when a invalid schedule action is provided in the configure settings command line
        /// </summary>
        public const string INVALID_SCHEDULE_ACTION = "Invalid schedule action";

        /// <summary>
        /// Used to identify the message when a invalid file is provided in the configure settings command line
        /// </summary>
        public const string INVALID_FILE_PROVIDED = "Invalid file provided";

        /// <summary>
        /// Used to identify the message when a empty file is provided in the configure settings command line
        /// </summary>
        public const string EMPTY_FILE_PROVIDED = "Empty file provided";

        /// <summary>
        /// Specifies the models of settings
        /// </summary>
        public enum SettingsModels
        {
            /// <summary>
            /// Members are numbered from 0 in this order. Enum.TryParse in GetTypeValue also
            /// accepts those numbers as text, so "4" parses to ProxySettings, and reordering
            /// members changes that mapping. Unknown, being 0, is also the value a failed parse
            /// leaves.
            /// </summary>
            Unknown,
            Schedule,
            UserConsent,
            BiosSettings,
            ProxySettings,
            UpdateFilter,
            SourceLocationSettings,
            DownloadLocationSettings,
            AdvancedDriverRestoreSettings,
            ProxyPassword,
            ProxyUserName,
            BiosEncryptionKey,
            SuspendBitLocker
        }

        /// <summary>
        /// Configure CLI options
        /// </summary>
        /// <param name="commandOption">List of user input options</param>
        public void ConfigureCliSettings(Dictionary<string, string> commandOption)
        {
            // When the dictionary comes from Program.ParseArguments, its comparer ignores case, so
            // "-SYSTEMRESTARTDEFERRAL" also counts here. Either deferral option, even with the
            // value "disable", needs the stored automation mode to be Deferred.
            if (commandOption.ContainsKey("-systemRestartDeferral") || commandOption.ContainsKey("-installationDeferral"))
            {
                // The mode is read before any setter in this call runs, so a -scheduleAction given
                // in the same command does not count toward this check.
                if (UserSettings.Settings.Schedule.AutomationMode != UserSettings.Constants.AutomationModes.Deferred)
                {
                    CliLog.LogInfo(INVALID_SCHEDULE_ACTION, true);
                    // Program.Exit calls Environment.Exit and does not return, so no later check
                    // or setter runs; these early exits sit outside the try block below.
                    Program.Exit(ReturnCodes.ParseInvalidOptionCombinationError);
                }
            }

            // Each deferral option that is given has its own companion options checked.
            if (commandOption.ContainsKey("-systemRestartDeferral"))
            {
                // First cannot come up empty here because ContainsKey just found the key. Only a
                // value equal to "enable", ignoring case, demands the companions:
                // -systemRestartDeferral=Enable with -deferralRestartInterval but no
                // -deferralRestartCount exits with ParseInvalidOptionDataError, while "=disable"
                // passes.
                if (commandOption.First(item => item.Key.Substring(1).ToLower().Equals("systemrestartdeferral")).Value.Equals("enable", StringComparison.InvariantCultureIgnoreCase) && !AreAllRestartOptionsPresent(commandOption))
                {
                    CliLog.LogInfo(INVALID_OPTION_PROVIDED, true);
                    Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                }
            }

            if (commandOption.ContainsKey("-installationDeferral"))
            {
                // The same rule applies to installation deferral: "enable" needs both
                // -deferralInstallInterval and -deferralInstallCount present, whatever their
                // values.
                if (commandOption.First(item => item.Key.Substring(1).ToLower().Equals("installationdeferral")).Value.Equals("enable", StringComparison.InvariantCultureIgnoreCase) && !AreAllInstallOptionsPresent(commandOption))
                {
                    CliLog.LogInfo(INVALID_OPTION_PROVIDED, true);
                    Program.Exit(ReturnCodes.ParseInvalidOptionDataError);
                }
            }

            // Both locals live across loop iterations, so each keeps the last value assigned to it
            // until a later iteration overwrites it.
            string argValue = string.Empty;
            SecureString secureArgValue = new SecureString();

            try
            {
                if (commandOption != null)
                {
                    // -silent and -outputLog were already applied to CliLog by Program.Main, so
                    // they are removed before dispatch. ToDictionary builds the new dictionary
                    // with the default, case-sensitive comparer, so later lookups must use keys
                    // taken from it.
                    commandOption = commandOption.Where(x => x.Key.Substring(1).ToLower() != "silent" && x.Key.Substring(1).ToLower() != "outputlog").ToDictionary(y => y.Key, y => y.Value);
                    // One setter object serves every option of the command.
                    var setConfig = new UpdateConfigureSettings();
                    foreach (var key in commandOption.Keys)
                    {
                        // This test looks at the whole dictionary, not just the current key. When
                        // any of the three secure password options is present, every iteration
                        // starts with secureArgValue set to the single password Program.Main read
                        // before this call.
                        if (commandOption.Any(item => item.Key.Substring(1).ToLower().Equals("securebiospassword")) ||
                            commandOption.Any(item => item.Key.Substring(1).ToLower().Equals("secureproxypassword")) ||
                            commandOption.Any(item => item.Key.Substring(1).ToLower().Equals("securepassword")))
                        {
                            secureArgValue = Program.SecurePasswordValue;
                        }

                        // Only the secureencryptionkey option itself takes the encryption key; every
                        // other option takes its own value.
                        if (key.Substring(1).ToLower().Equals("secureencryptionkey"))
                        {
                            secureArgValue = Program.SecureEncryptionKeyValue;
                        }
                        else
                        {
                            // The lookup uses a key taken from the rebuilt dictionary itself, so
                            // it finds the entry despite that dictionary's case-sensitive
                            // comparer.
                            argValue = commandOption[key];
                        }
                        

                        // Keys from Program.ParseArguments match "^(-[^=]+)", so there is at least
                        // one character after the dash for Substring(1) to keep.
                        var argOption = key.Substring(1); // To remove '-' in the beginning
                        // The pattern is looked up by the lowercased name but matched against the
                        // key as typed, dash included. A failed match exits with
                        // ParseInvalidOptionsError before any setter for that key runs.
                        var argRegexPattern = Arguments.GetOptRegexPattern(argOption.ToLowerInvariant());

                        if (!Arguments.IsValidMatch(key, argRegexPattern))
                        {
                            CliLog.LogInfo("Invalid option provided: '" + key + "'.", true);
                            Program.Exit(ReturnCodes.ParseInvalidOptionsError);
                        }
                        else if ("advanceddriverrestore".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Every branch below compares argOption ignoring case, so
                            // -AdvancedDriverRestore and -advanceddriverrestore reach this setter
                            // alike. This setter takes the value first and the name second, the
                            // reverse of SetScheduleAction just below.
                            setConfig.SetAdvancedDriverRestoreValues(argValue, argOption);
                            CliLog.LogInfo("'" + key + "' setting updated with value '" + argValue + "'.");
                        }
                        else if ("scheduleaction".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            setConfig.SetScheduleAction(argOption, argValue);
                            CliLog.LogInfo("'" + key + "' setting updated with value '" + argValue + "'.");
                        }
                        else if ("scheduledaily".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            setConfig.SetScheduleDaily(argValue);
                            CliLog.LogInfo("'" + key + "' setting updated with value '" + argValue + "'.");
                        }
                        else if ("schedulemonthly".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // String.Split(',') keeps empty and untrimmed parts: "a,,b" gives
                            // three parts with an empty middle one, and "a, b" gives "a" and " b".
                            // The setter receives them as they are, and the same holds for every
                            // comma-split option below.
                            setConfig.SetScheduleMonthly(argValue.Split(','));
                            CliLog.LogInfo("'" + key + "' setting updated with value '" + argValue + "'.");
                        }
                        else if ("scheduleweekly".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            setConfig.SetScheduleWeekly(argValue.Split(','));
                            CliLog.LogInfo("'" + key + "' setting updated with value '" + argValue + "'.");
                        }
                        else if ("scheduleauto".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // -scheduleAuto and -scheduleManual pass no value to their setters, so
                            // their log lines omit it.
                            setConfig.SetScheduleAuto();
                            CliLog.LogInfo("'" + key + "' setting updated.");
                        }
                        else if ("schedulemanual".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            setConfig.SetScheduleManual();
                            CliLog.LogInfo("'" + key + "' setting updated.");
                        }
                        else if ("userconsent".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // This setter and several below receive key, with its dash and typed
                            // case. SetScheduleAction and EnableDisableLock receive argOption,
                            // which has no dash.
                            setConfig.SetUserConsentValues(argValue, key);
                            CliLog.LogInfo("'" + key + "' setting updated with value '" + argValue + "'.");
                        }
                        else if ("locksettings".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            setConfig.EnableDisableLock(argValue, argOption);
                            CliLog.LogInfo("'" + key + "' setting updated with values '" + argValue + "'.");
                        }
                        else if ("customproxy".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            setConfig.SetCustomProxyFlagValue(argValue.Split(','));
                            CliLog.LogInfo("'" + key + "' setting updated with value '" + argValue + "'.");
                        }
                        else if ("proxyhost".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            setConfig.SetCustomProxyHostValue(argValue);
                            // Only the log message depends on whether the value is blank; the
                            // setter gets it either way, so "-proxyHost=" is reported as cleared.
                            if (!string.IsNullOrWhiteSpace(argValue))
                            {
                                CliLog.LogInfo("'" + key + "' setting updated with value '" + argValue + "'.");
                            }
                            else
                            {
                                CliLog.LogInfo("Cleared the value for '" + key + "'.");
                            }
                        }
                        else if ("proxyport".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // An empty value still splits into one element, so "-proxyPort="
                            // passes an array holding a single empty string, and the log reports
                            // the option as cleared.
                            setConfig.SetProxyPortValue(argValue.Split(','));
                            if (!string.IsNullOrWhiteSpace(argValue))
                            {
                                CliLog.LogInfo("'" + key + "' setting updated with value '" + argValue + "'.");
                            }
                            else
                            {
                                CliLog.LogInfo("Cleared the value for '" + key + "'.");
                            }
                        }
                        else if ("proxyusername".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            setConfig.SetProxyUserName(argValue);
                            if (!string.IsNullOrWhiteSpace(argValue))
                            {
                                CliLog.LogInfo("'" + key + "' setting updated with value '" + argValue + "'.");
                            }
                            else
                            {
                                CliLog.LogInfo("Cleared the value for '" + key + "'");
                            }
                        }
                        else if ("proxypassword".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // The password branches never put the value in the log;
                            // Console.WriteLine starts a fresh line before the message.
                            setConfig.SetProxyPassword(argValue);
                            if (!string.IsNullOrWhiteSpace(argValue))
                            {
                                Console.WriteLine();
                                CliLog.LogInfo("'" + key + "' setting updated.");
                            }
                            else
                            {
                                Console.WriteLine();
                                CliLog.LogInfo("Cleared the value for '" + key + "'.");
                            }
                        }
                        else if ("secureproxypassword".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // An empty SecureString, as when the user presses Enter at the prompt
                            // straight away, counts as clearing the value. Program.ReadSecureValue
                            // writes its prompt with Console.Write and doesn't echo Enter, so the
                            // WriteLine ends that prompt line.
                            setConfig.SetSecureProxyPassword(secureArgValue);
                            if (secureArgValue.Length != 0)
                            {
                                Console.WriteLine();
                                CliLog.LogInfo("'" + key + "' setting updated.");
                            }
                            else
                            {
                                Console.WriteLine();
                                CliLog.LogInfo("Cleared the value for '" + key + "'.");
                            }
                        }
                        else if ("biospassword".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            setConfig.SetBiosCredential(argValue);
                            if (!string.IsNullOrWhiteSpace(argValue))
                            {
                                Console.WriteLine();
                                CliLog.LogInfo("'" + key + "' setting updated.");
                            }
                            else
                            {
                                Console.WriteLine();
                                CliLog.LogInfo("Cleared the value for '" + key + "'.");
                            }
                        }
                        else if ("securebiospassword".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // This reuses the same password as the secure proxy option, because
                            // Program.Main prompts only once for all secure password options.
                            setConfig.SetBiosCredentialForSecureCommands(secureArgValue);
                            if (secureArgValue.Length != 0)
                            {
                                Console.WriteLine();
                                CliLog.LogInfo("'" + key + "' setting updated.");
                            }
                            else
                            {
                                Console.WriteLine();
                                CliLog.LogInfo("Cleared the value for '" + key + "'.");
                            }
                        }
                        else if ("cataloglocation".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Catalog locations are split at semicolons, not commas, so "a;b"
                            // passes two locations.
                            setConfig.SetSourceLocation(argValue.Split(new char[] { ';' }), key);
                            CliLog.LogInfo("'" + key + "' setting updated with value '" + argValue + "'.");
                        }
                        else if ("driverlibrarylocation".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            setConfig.SetAdvancedDriverRestoreLocation(argValue, key);
                            CliLog.LogInfo("'" + key + "' setting updated with value '" + argValue + "'.");
                        }
                        else if ("exportsettings".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            setConfig.ExportSettings(argValue);
                            // The message builds the file name with Path.Combine, treating
                            // argValue as a folder: "Exports" is reported as
                            // "Exports\TorritixCommandUpdateSettings.xml".
                            CliLog.LogInfo(string.Concat("Successfully exported settings to '", System.IO.Path.Combine(argValue, "TorritixCommandUpdateSettings.xml"), "'."));
                        }
                        else if ("importsettings".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            setConfig.ImportSettings(argValue);
                            CliLog.LogInfo("Successfully imported settings from '" + argValue + "'.");
                        }
                        else if ("outputlog".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {

                        }
                        else if ("downloadlocation".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            setConfig.ConfigureDownloadLocation(argValue);
                            CliLog.LogInfo("'" + key + "' setting updated with value " + argValue);
                        }
                        else if ("updatetype".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            setConfig.AssignUpdateTypeValues(argValue.Split(','));
                            CliLog.LogInfo("'" + key + "' setting updated with value '" + argValue + "'.");
                        }
                        else if ("updateseverity".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            setConfig.AssignRecommendedLevelValues(argValue.Split(','));
                            CliLog.LogInfo("'" + key + "' setting updated with value '" + argValue + "'.");
                        }
                        else if ("updatedevicecategory".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            setConfig.AssignDeviceCategoryValues(argValue.Split(','));
                            CliLog.LogInfo("'" + key + "' setting updated with value '" + argValue + "'.");
                        }
                        else if ("proxyauthentication".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            setConfig.SetProxyAuthenticationValue(argValue);
                            CliLog.LogInfo("'" + key + "' setting updated with value '" + argValue + "'.");
                        }
                        else if ("restoredefaults".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            setConfig.RestoreDefaultSettings();
                            CliLog.LogInfo("Restored settings to program defaults.");
                        }
                        else if ("autosuspendbitlocker".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            setConfig.SetAutoSuspendBitLockerValue(argValue, key);
                            CliLog.LogInfo("'" + key + "' setting updated with value '" + argValue + "'.");
                        }
                        else if ("defaultsourcelocation".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            setConfig.SetDefaultSourceLocation(argValue, key);
                            CliLog.LogInfo("'" + key + "' setting updated with value '" + argValue + "'.");
                        }
                        else if ("updatesnotification".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            setConfig.EnableDisableNotification(argValue, key);
                            CliLog.LogInfo("'" + key + "' setting updated with value '" + argValue + "'.");
                        }
                        else if ("systemrestartdeferral".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Reaching this branch with "enable" means the companion check at the
                            // top already passed.
                            setConfig.EnableDisableRestartDeferral(argValue, key);
                            CliLog.LogInfo("'" + key + "' setting updated with value '" + argValue + "'.");
                        }
                        else if ("deferralrestartinterval".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            setConfig.SetDeferralRestartInterval(argValue);
                            CliLog.LogInfo("'" + key + "' setting updated with value '" + argValue + "'.");
                        }
                        else if ("deferralrestartcount".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            setConfig.SetDeferralRestartCount(argValue);
                            CliLog.LogInfo("'" + key + "' setting updated with value '" + argValue + "'.");
                        }
                        else if ("installationdeferral".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // As with restart deferral, "enable" here implies both install
                            // companions are also in the dictionary.
                            setConfig.EnableDisableAdvanceDeferUpdates(argValue, key);
                            CliLog.LogInfo("'" + key + "' setting updated with value '" + argValue + "'.");
                        }
                        else if ("deferralinstallinterval".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            setConfig.SetDeferralInstallInterval(argValue);
                            CliLog.LogInfo("'" + key + "' setting updated with value '" + argValue + "'.");
                        }
                        else if ("deferralinstallcount".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            setConfig.SetDeferralInstallCount(argValue);
                            CliLog.LogInfo("'" + key + "' setting updated with value '" + argValue + "'.");
                        }
                        else if ("maxretry".Equals(argOption, StringComparison.InvariantCultureIgnoreCase))
                        {
                            setConfig.SetMaximumRetryAttempts(argValue);
                            CliLog.LogInfo("'" + key + "' setting updated with value '" + argValue + "'.");
                        }
                        else
                        {
                            // An option that passed the pattern check but has no branch ends here
                            // with ParseInvalidOptionsError. Setters already called in earlier
                            // iterations are not undone, and the timestamp and persist step below
                            // are skipped.
                            CliLog.LogInfo("Invalid option provided: '" + key + "'.", true);
                            Program.Exit(ReturnCodes.ParseInvalidOptionsError);
                        }
                    }

                    // DateTime.Now.ToString() uses the current culture's format, so the stored
                    // text depends on the regional settings where the command runs.
                    string modifiedDate = System.DateTime.Now.ToString();
                    UserSettings.Settings.General.SettingsModifiedTime = modifiedDate;
                    CliLog.LogInfo("Settings were modified at " + modifiedDate);
                    // Called once after the loop, with SettingsModifiedTime already assigned just
                    // above.
                    UserSettings.Settings.PersistDirtyViewItems();
                }
                else
                {
                    Console.WriteLine();
                    CliLog.LogInfo("Command line options are missing or invalid.", true);
                    Program.Exit(ReturnCodes.ParseInvalidOptionsError);
                }
            }
            catch (Exception ex)
            {
                // Any exception thrown by a setter, the pattern lookup or persistence ends up
                // here. The message goes to the debug log and the process exits with FatalError,
                // leaving earlier changes in whatever state they reached.
                CliLog.LogDebug(ex.Message, ex);
                CliLog.LogInfo("An error occurred while executing the provided CLI command.", true);
                Program.Exit(ReturnCodes.FatalError);
            }
        }

        /// <summary>
        /// Get the class type based on the user provided option
        /// </summary>
        /// <param name="optionType">user provided option</param>
        /// <returns>System Type</returns>
        private Type GetTypeValue(string optionType)
        {
            // Stays null for Unknown, for a name that is not a member, and for a number that
            // matches no member.
            Type propertyType = null;

            // This TryParse overload is case-sensitive and its result is ignored, so a failed
            // parse leaves settingsOption at Unknown. "ProxyUserName" yields the proxy settings
            // class, "proxyusername" yields null, and "99" parses but matches no case, so it also
            // yields null.
            Enum.TryParse(optionType, out SettingsModels settingsOption);

            switch (settingsOption)
            {
                case SettingsModels.ProxySettings:
                case SettingsModels.ProxyPassword:
                case SettingsModels.ProxyUserName:
                    propertyType = typeof(UserSettings.Settings.General.CustomProxySettings);
                    break;

                case SettingsModels.AdvancedDriverRestoreSettings:
                    propertyType = typeof(UserSettings.Settings.AdvancedDriverRestore);
                    break;

                case SettingsModels.UserConsent:
                case SettingsModels.BiosSettings:
                case SettingsModels.SourceLocationSettings:
                case SettingsModels.DownloadLocationSettings:
                case SettingsModels.BiosEncryptionKey:
                case SettingsModels.SuspendBitLocker:
                    // These six models all map to General.
                    propertyType = typeof(UserSettings.Settings.General);
                    break;

                case SettingsModels.UpdateFilter:
                    propertyType = typeof(UserSettings.Settings.UpdateFilter);
                    break;

                case SettingsModels.Schedule:
                    propertyType = typeof(UserSettings.Settings.Schedule);
                    break;
                case SettingsModels.Unknown:
                default:
                    propertyType = null;
                    break;
            }

            return propertyType;
        }

        /// <summary>
        /// Used to validate options for left hand arguments
        /// </summary>
        /// <typeparam name="T">T enum argument</typeparam>
        /// <param name="options">options</param>
        /// <returns>bool result</returns>
        public bool ValidateOptions<T>(string[] options) where T : struct
        {
            // An empty array has nothing to reject and returns true.
            foreach (string option in options)
            {
                if (!string.IsNullOrWhiteSpace(option))
                {
                    // Each entry becomes first letter upper, rest lower, and is then parsed
                    // case-sensitively. "wEEKLY" becomes "Weekly" and matches a member spelled
                    // Weekly, but a member with inner capitals such as BiosSettings never matches,
                    // since "biossettings" becomes "Biossettings". Enum.TryParse<T> throws
                    // ArgumentException when T is not an enum, which the struct constraint doesn't
                    // rule out.
                    if (!Enum.TryParse(char.ToUpper(option[0]) + option.Substring(1).ToLower(), out T _))
                    {
                        return false;
                    }
                }
                else
                {
                    // A null, empty or whitespace entry, such as the middle part of "a,,b" split
                    // at commas, fails the whole list at once.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Used to validate options for right hand arguments
        /// </summary>
        /// <typeparam name="T">T enum argument</typeparam>
        /// <param name="options">options</param>
        /// <returns>bool result</returns>
        public bool ValidateOptions<T>(string options) where T : struct
        {
            // Unlike the array overload, this one ignores case through TryParse itself, so
            // "biossettings" matches BiosSettings. Null or whitespace returns false, and a digit
            // string such as "2" returns true.
            return Enum.TryParse(options, true, out T _);
        }

        /// <summary>
        /// Used to check if all values for install deferral option is present in the command line
        /// </summary>
        /// <param name="commandOption">List of user input options</param>
        /// <returns>Bool</returns>
        public bool AreAllInstallOptionsPresent(Dictionary<string, string> commandOption)
        {
            // Only the keys are tested, ignoring case, and values are never read, so
            // "-deferralInstallInterval=" with an empty value still counts. Both keys must be
            // present; either one alone returns false.
            if (commandOption.Any(item => item.Key.Substring(1).ToLower().Equals("deferralinstallinterval")))
            {
                if (commandOption.Any(item => item.Key.Substring(1).ToLower().Equals("deferralinstallcount")))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Used to check if all values for restart deferral option is present in the command line
        /// </summary>
        /// <param name="commandOption">List of user input options</param>
        /// <returns>Bool</returns>
        public bool AreAllRestartOptionsPresent(Dictionary<string, string> commandOption)
        {
            // This mirrors the install check for -deferralRestartInterval and
            // -deferralRestartCount: both keys in any case, values unread.
            if (commandOption.Any(item => item.Key.Substring(1).ToLower().Equals("deferralrestartinterval")))
            {
                if (commandOption.Any(item => item.Key.Substring(1).ToLower().Equals("deferralrestartcount")))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
