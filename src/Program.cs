using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text.RegularExpressions;

using Torritix.DCU.CLI.Configuration;
using Torritix.DCU.CLI.Log;

namespace Torritix.DCU.CLI
{
    /// <summary>
    /// Starts the command line: reads the command and its options and hands them on.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Gets the password typed for -secureBiosPassword, -secureProxyPassword or -securePassword.
        /// </summary>
        public static SecureString SecurePasswordValue { get; private set; } = new SecureString();

        /// <summary>
        /// Gets the encryption key typed for -secureEncryptionKey.
        /// </summary>
        public static SecureString SecureEncryptionKeyValue { get; private set; } = new SecureString();

        /// <summary>
        /// Runs the command line.
        /// </summary>
        /// <param name="args">The command and its options</param>
        public static void Main(string[] args)
        {
            Dictionary<string, string> options = ParseArguments(args);
            CliLog.Silent = options.ContainsKey("-silent");
            CliLog.OutputLog = options.GetValueOrDefault("-outputLog");
            if (new[] { "-secureBiosPassword", "-secureProxyPassword", "-securePassword" }.Any(options.ContainsKey))
            {
                SecurePasswordValue = ReadSecureValue("Enter the password: ");
            }

            if (options.ContainsKey("-secureEncryptionKey"))
            {
                SecureEncryptionKeyValue = ReadSecureValue("Enter the encryption key: ");
            }

            new ConfigureSettings().ConfigureCliSettings(options);
            Exit(ReturnCodes.Normal);
        }

        /// <summary>
        /// Ends the process with a return code. It never returns.
        /// </summary>
        /// <param name="code">The return code</param>
        public static void Exit(ReturnCodes code)
        {
            Environment.Exit((int)code);
        }

        /// <summary>
        /// Reads the /configure command and its options, ending the process on a fault.
        /// </summary>
        /// <param name="args">The command and its options</param>
        /// <returns>The options by key, dash and case as typed, with "" for a bare option</returns>
        private static Dictionary<string, string> ParseArguments(string[] args)
        {
            if (args.Length == 0)
            {
                CliLog.LogInfo("No command provided. Use /configure followed by its options.", true);
                Exit(ReturnCodes.ParseNoInputArgumentsError);
            }
            else if (!args[0].StartsWith("/"))
            {
                CliLog.LogInfo("The first argument must be a command: '" + args[0] + "'.", true);
                Exit(ReturnCodes.ParseNoCommandsProvidedError);
            }
            else if (!"/configure".Equals(args[0], StringComparison.InvariantCultureIgnoreCase))
            {
                CliLog.LogInfo("Invalid command provided: '" + args[0] + "'.", true);
                Exit(ReturnCodes.ParseInvalidCommandsProvidedError);
            }

            var options = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            foreach (string arg in args.Skip(1))
            {
                Match option = Regex.Match(arg, "^(-[^=]+)(?:=(.*))?$", RegexOptions.Singleline);
                if (arg.StartsWith("/"))
                {
                    CliLog.LogInfo("Only one command can be provided: '" + arg + "'.", true);
                    Exit(ReturnCodes.ParseMultipleCommandsError);
                }
                else if (!option.Success)
                {
                    CliLog.LogInfo("Invalid option syntax: '" + arg + "'. Use -name or -name=value.", true);
                    Exit(ReturnCodes.ParseInvalidOptionSyntaxError);
                }
                else if (options.ContainsKey(option.Groups[1].Value))
                {
                    CliLog.LogInfo("Option provided more than once: '" + option.Groups[1].Value + "'.", true);
                    Exit(ReturnCodes.ParseInvalidDuplicateOptionError);
                }

                options.Add(option.Groups[1].Value, option.Groups[2].Value);
            }

            return options;
        }

        /// <summary>
        /// Reads a secret from one prompt without echo, or one line where input is redirected.
        /// </summary>
        /// <param name="prompt">The prompt</param>
        /// <returns>The secret</returns>
        private static SecureString ReadSecureValue(string prompt)
        {
            var value = new SecureString();
            if (Console.IsInputRedirected)
            {
                foreach (char c in Console.ReadLine() ?? string.Empty)
                {
                    value.AppendChar(c);
                }

                return value;
            }

            Console.Write(prompt);
            for (ConsoleKeyInfo key = Console.ReadKey(true); key.Key != ConsoleKey.Enter; key = Console.ReadKey(true))
            {
                if (key.Key == ConsoleKey.Backspace && value.Length > 0)
                {
                    value.RemoveAt(value.Length - 1);
                }
                else if (!char.IsControl(key.KeyChar))
                {
                    value.AppendChar(key.KeyChar);
                }
            }

            return value;
        }
    }

    /// <summary>
    /// Interface to allow generic construction of console execution code.
    /// </summary>
    public interface IConsoleProcess
	{
        #region Public Methods

        /// <summary>
        /// Run the the operation processes.
        /// </summary>
        void Run();

        /// <summary>
        /// Gets a value indicating whether the process is still running or not.
        /// </summary>
        bool IsRunning
		{
			get;
		}

		#endregion
	}

	/// <summary>
	/// Lists the return codes.
	/// </summary>
	public enum ReturnCodes
	{
        /// <summary>
        /// The normal
        /// </summary>
        Normal					                                    = 0,
        /// <summary>
        /// The reboot required
        /// </summary>
        RebootRequired                                             = 1,
        /// <summary>
        /// The fatal error
        /// </summary>
        FatalError				                                   = 2,
        /// <summary>
        /// The non torritix system error
        /// </summary>
        NonTorritixSystemError                                         = 3,
        /// <summary>
        /// The no admin privileges error
        /// </summary>
        NoAdminPrivilegesError                                     = 4,
        /// <summary>
        /// The reboot pending error
        /// </summary>
        RebootPendingError                                         = 5,
        /// <summary>
        /// The another client instance running error
        /// </summary>
        AnotherClientInstanceRunningError                          = 6,
        /// <summary>
        /// The unsupported model error
        /// </summary>
        UnsupportedModelError                                      = 7,
        /// <summary>
        /// The no filters applied error
        /// </summary>
        NoFiltersAppliedError                                      = 8,
        /// <summary>
        /// The parse no input arguments error
        /// </summary>
        ParseNoInputArgumentsError				                   = 100,
        /// <summary>
        /// The parse no commands provided error
        /// </summary>
        ParseNoCommandsProvidedError				               = 101,
        /// <summary>
        /// The parse invalid commands provided error
        /// </summary>
        ParseInvalidCommandsProvidedError			               = 102,
        /// <summary>
        /// The parse invalid duplicate command error
        /// </summary>
        ParseInvalidDuplicateCommandError			               = 103,
        /// <summary>
        /// The parse invalid command syntax error
        /// </summary>
        ParseInvalidCommandSyntaxError			                   = 104,
        /// <summary>
        /// The parse invalid option syntax error
        /// </summary>
        ParseInvalidOptionSyntaxError			                   = 105,
        /// <summary>
        /// The parse invalid options error
        /// </summary>
        ParseInvalidOptionsError				                   = 106,
        /// <summary>
        /// The parse invalid option data error
        /// </summary>
        ParseInvalidOptionDataError			                       = 107,
        /// <summary>
        /// The parse required options not provided error
        /// </summary>
        ParseRequiredOptionsNotProvidedError			           = 108,
        /// <summary>
        /// The parse invalid option combination error
        /// </summary>
        ParseInvalidOptionCombinationError			               = 109,
        /// <summary>
        /// The parse multiple commands error
        /// </summary>
        ParseMultipleCommandsError				                   = 110,
        /// <summary>
        /// The parse invalid duplicate option error
        /// </summary>
        ParseInvalidDuplicateOptionError      			           = 111,
        /// <summary>
        /// The parse invalid catalog error
        /// </summary>
        ParseInvalidCatalogError                                    = 112,
        /// <summary>
        /// The scan no available updates error
        /// </summary>
        ScanNoAvailableUpdatesError					               = 500,
        /// <summary>
        /// The scan unable to determine updates error
        /// </summary>
        ScanUnableToDetermineUpdatesError				           = 501,
        /// <summary>
        /// The scan check for updates cancelled error
        /// </summary>
        ScanCheckForUpdatesCancelledError				           = 502,
        /// <summary>
        /// The scan download error
        /// </summary>
        ScanDownloadError                                          = 503,
        /// <summary>
        /// The apply updates retrieve installation results error
        /// </summary>
        ApplyUpdatesRetrieveInstallationResultsError		       = 1000,
        /// <summary>
        /// The apply updates cancelled error
        /// </summary>
        ApplyUpdatesCancelledError				                   = 1001,
        /// <summary>
        /// apply download error
        /// </summary>
        ApplyDownloadError                                         = 1002,
        /// <summary>
        /// The configure export settings error
        /// </summary>
        ConfigureExportSettingsError				               = 1505,
        /// <summary>
        /// The configure import settings error
        /// </summary>
        ConfigureImportSettingsError				               = 1506,
        /// <summary>
        /// The driver install retrieve installation results error
        /// </summary>
        DriverInstallRetrieveInstallationResultsError		       = 2000,
        /// <summary>
        /// The driver install fail installation error
        /// </summary>
        DriverInstallFailInstallationError				           = 2001,
        /// <summary>
        /// The driver install multiple catalog path error
        /// </summary>
        DriverInstallMultipleCatalogPathError                      = 2002,
        /// <summary>
        /// The driver install driver cab path validation error
        /// </summary>
        DriverInstallDriverCabPathValidationError                  = 2003,
        /// <summary>
        /// The driver install cancelled error
        /// </summary>
        DriverInstallCancelledError                                = 2004,
        /// <summary>
        /// The driver install download error
        /// </summary>
        DriverInstallDownloadError                                 = 2005,
        /// <summary>
        /// The driver install feature disabled
        /// </summary>
        DriverInstallFeatureDisabled                               = 2006,
        /// <summary>
        /// The driver install feature not supported
        /// </summary>
        DriverInstallFeatureNotSupported                           = 2007,
        /// <summary>
        /// The encryption error
        /// </summary>
        EncryptionError                                            = 2500,
        /// <summary>
        /// The encryption cryptographic exception
        /// </summary>
        EncryptionCryptographicException                           = 2501,
        /// <summary>
        /// The encryption data mismatch error
        /// </summary>
        EncryptionDataMisMatchError                                = 2502,
        /// <summary>
        /// The encryption date expired error
        /// </summary>
        EncryptionDateExpiredError                                 = 2503,
        /// <summary>
        /// The service is stopped error
        /// </summary>
        ServiceIsStopped                                           = 3000,
        /// <summary>
        /// The service is unavailable error
        /// </summary>
        ServiceIsUnavailableError                                  = 3001,
        /// <summary>
        /// The service disabled error
        /// </summary>
        ServiceIsDisabledError                                     = 3002,
        /// <summary>
        /// The service is busy error
        /// </summary>
        ServiceIsBusy                                              = 3003,
        /// <summary>
        /// The Agent is in the self update process error
        /// </summary>
        ServiceInSelfUpdateProcess                                 = 3004,
        /// <summary>
        /// The computer has download and install pending updates error
        /// </summary>
        ServicePendingUpdatesProcess                               = 3005,
        /// <summary>
        /// The computer is in OOBE stage error
        /// </summary>
        ServiceOOBEInProgress                                      = 3006

    }
}
