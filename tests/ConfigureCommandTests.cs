using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

using Xunit;

namespace Torritix.DCU.CLI.Tests
{
    /// <summary>
    /// Runs the built command line as a child process, each test with its own settings folder.
    /// </summary>
    public class ConfigureCommandTests : IDisposable
    {
        /// <summary>
        /// The folder of this test.
        /// </summary>
        private readonly string home = Directory.CreateTempSubdirectory("dcu-cli-").FullName;

        /// <summary>
        /// The XDG_DATA_HOME of this test, a folder that does not exist before the first run.
        /// </summary>
        private string DataHome => Path.Combine(home, "data");

        /// <summary>
        /// Deletes the folder of this test.
        /// </summary>
        public void Dispose()
        {
            Directory.Delete(home, true);
        }

        /// <summary>
        /// Runs the program.
        /// </summary>
        /// <param name="input">What standard input gives</param>
        /// <param name="args">The command line</param>
        /// <returns>The exit code, standard output and standard error</returns>
        private (int Code, string Output, string Error) RunWithInput(string input, params string[] args)
        {
            var info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Torritix.DCU.CLI.dll"));
            args.ToList().ForEach(info.ArgumentList.Add);
            info.Environment["XDG_DATA_HOME"] = DataHome;
            using Process process = Process.Start(info);
            var output = process.StandardOutput.ReadToEndAsync();
            var error = process.StandardError.ReadToEndAsync();
            process.StandardInput.Write(input);
            process.StandardInput.Close();
            process.WaitForExit();
            return (process.ExitCode, output.Result, error.Result);
        }

        /// <summary>
        /// Runs the program with nothing on standard input.
        /// </summary>
        /// <param name="args">The command line</param>
        /// <returns>The exit code, standard output and standard error</returns>
        private (int Code, string Output, string Error) Run(params string[] args)
        {
            return RunWithInput(string.Empty, args);
        }

        /// <summary>
        /// Runs /configure with the options and an export, and reads the exported file.
        /// </summary>
        /// <param name="options">The options</param>
        /// <returns>The exported settings</returns>
        private XElement Export(params string[] options)
        {
            var result = Run(new[] { "/configure" }.Concat(options).Append("-exportSettings=" + home).ToArray());
            Assert.True(result.Code == 0, result.Error);
            return XElement.Load(Path.Combine(home, "TorritixCommandUpdateSettings.xml"));
        }

        /// <summary>
        /// Reads the stored value or list at a path, "" where nothing is stored.
        /// </summary>
        private static string Value(XElement settings, string path)
        {
            XElement element = settings.XPathSelectElement(path);
            return element == null ? string.Empty : element.HasElements ? string.Join(",", element.Elements().Select(item => item.Value)) : element.Value;
        }

        /// <summary>
        /// Each parse fault ends with its code and an error line, before any option is applied.
        /// </summary>
        [Theory]
        [InlineData(ReturnCodes.ParseNoInputArgumentsError)]
        [InlineData(ReturnCodes.ParseNoCommandsProvidedError, "configure")]
        [InlineData(ReturnCodes.ParseInvalidCommandsProvidedError, "/scan")]
        [InlineData(ReturnCodes.ParseMultipleCommandsError, "/configure", "-silent", "/configure")]
        [InlineData(ReturnCodes.ParseInvalidOptionSyntaxError, "/configure", "userConsent=enable")]
        [InlineData(ReturnCodes.ParseInvalidDuplicateOptionError, "/configure", "-maxRetry=1", "-MAXRETRY=2")]
        public void ParseFaultsEndWithTheirCodes(ReturnCodes code, params string[] args)
        {
            var result = Run(args);

            Assert.Equal((int)code, result.Code);
            Assert.Single(result.Error.Trim().Split('\n'));
        }

        /// <summary>
        /// A refused value or option ends with its code and stores nothing of the run.
        /// </summary>
        [Theory]
        [InlineData(ReturnCodes.ParseInvalidOptionDataError, "-scheduleDaily=02:10")]
        [InlineData(ReturnCodes.ParseInvalidOptionDataError, "-scheduleMonthly=fifth,Mon,02:00")]
        [InlineData(ReturnCodes.ParseInvalidOptionsError, "-foo")]
        [InlineData(ReturnCodes.ParseInvalidOptionCombinationError, "-systemRestartDeferral=disable")]
        [InlineData(ReturnCodes.ConfigureImportSettingsError, "-importSettings=/no/such/file.xml")]
        [InlineData(ReturnCodes.ConfigureExportSettingsError, "-exportSettings=/no/such/folder")]
        public void RefusedOptionsEndWithTheirCodesAndStoreNothing(ReturnCodes code, string option)
        {
            var result = Run("/configure", "-userConsent=enable", option);

            Assert.Equal((int)code & 0xFF, result.Code);
            Assert.False(Directory.Exists(DataHome));
        }

        /// <summary>
        /// Settings stored by one run are there for the next.
        /// </summary>
        [Fact]
        public void SettingsAreKeptBetweenRuns()
        {
            Assert.Equal(0, Run("/configure", "-scheduleWeekly=Mon,02:00").Code);
            Assert.True(File.Exists(Path.Combine(DataHome, "Torritix", "CommandUpdate", "Settings.xml")));

            XElement settings = Export();

            Assert.Equal("Weekly Monday 02:00", Value(settings, "Schedule/ScheduleType") + " " + Value(settings, "Schedule/Day") + " " + Value(settings, "Schedule/Time"));
        }

        /// <summary>
        /// A monthly schedule stores its week, day and time, and the action its mode.
        /// </summary>
        [Fact]
        public void ScheduleStoresMonthlyScheduleAndAction()
        {
            XElement settings = Export("-scheduleMonthly=second,tue,03:15", "-scheduleAction=downloadAndNotify");

            Assert.Equal("Monthly Second Tuesday 03:15", string.Join(" ", new[] { "ScheduleType", "WeekOfMonth", "Day", "Time" }.Select(name => Value(settings, "Schedule/" + name))));
            Assert.Equal("DownloadAndNotify", Value(settings, "Schedule/AutomationMode"));
            Assert.Equal("Manual", Value(Export("-scheduleManual"), "Schedule/ScheduleType"));
        }

        /// <summary>
        /// Filter lists are stored by their names and replace the old lists.
        /// </summary>
        [Fact]
        public void FiltersReplaceTheStoredLists()
        {
            XElement settings = Export("-updateType=bios,DRIVER", "-updateSeverity=critical", "-updateDeviceCategory=audio,chipset");

            Assert.Equal("Bios,Driver", Value(settings, "UpdateFilter/UpdateTypes"));
            Assert.Equal("Critical", Value(settings, "UpdateFilter/UpdateSeverities"));
            Assert.Equal("Audio,Chipset", Value(settings, "UpdateFilter/DeviceCategories"));
            Assert.Equal("Firmware", Value(Export("-updateType=firmware"), "UpdateFilter/UpdateTypes"));
            Assert.Equal(107, Run("/configure", "-updateSeverity=critical,").Code);
        }

        /// <summary>
        /// Proxy settings are stored, the secure password from standard input, and empty values clear.
        /// </summary>
        [Fact]
        public void ProxySettingsAreStoredAndCleared()
        {
            Assert.Equal(0, RunWithInput("s3cret\n", "/configure", "-customProxy=enable", "-proxyAuthentication=ENABLE", "-proxyHost=proxy.local", "-proxyPort=8080", "-proxyUserName=user", "-secureProxyPassword").Code);
            XElement settings = Export();

            Assert.Equal("true true proxy.local 8080 user s3cret", string.Join(" ", settings.Element("CustomProxySettings").Elements().Select(item => item.Value)));
            Assert.Equal(" 0", string.Join(" ", new[] { "Host", "Port" }.Select(name => Value(Export("-proxyHost=", "-proxyPort"), "CustomProxySettings/" + name))));
            Assert.Equal(107, Run("/configure", "-proxyPort=65536").Code);
        }

        /// <summary>
        /// The BIOS password and BitLocker suspension are stored.
        /// </summary>
        [Fact]
        public void BiosSettingsAreStored()
        {
            XElement settings = Export("-biosPassword=bios1", "-autoSuspendBitLocker=enable");

            Assert.Equal("bios1", Value(settings, "General/BiosPassword"));
            Assert.Equal("true", Value(settings, "General/AutoSuspendBitLocker"));
        }

        /// <summary>
        /// Catalog locations split on ';', and blank locations are refused.
        /// </summary>
        [Fact]
        public void LocationsAreStored()
        {
            XElement settings = Export("-catalogLocation=/c/one;http://host/two,x", "-defaultSourceLocation=disable", "-downloadLocation=/tmp/dl");

            Assert.Equal("/c/one,http://host/two,x", Value(settings, "General/CatalogLocations"));
            Assert.Equal("false", Value(settings, "General/DefaultSourceLocation"));
            Assert.Equal("/tmp/dl", Value(settings, "General/DownloadLocation"));
            Assert.Equal(107, Run("/configure", "-catalogLocation=/c/one;").Code);
            Assert.Equal(107, Run("/configure", "-downloadLocation= ").Code);
        }

        /// <summary>
        /// Advanced driver restore and its library location are stored.
        /// </summary>
        [Fact]
        public void AdvancedDriverRestoreIsStored()
        {
            XElement settings = Export("-advancedDriverRestore=enable", "-driverLibraryLocation=/drivers");

            Assert.Equal("true /drivers", Value(settings, "AdvancedDriverRestore/Enabled") + " " + Value(settings, "AdvancedDriverRestore/DriverLibraryLocation"));
        }

        /// <summary>
        /// Consent, lock, notification and retry count are stored, within their ranges.
        /// </summary>
        [Fact]
        public void ConsentLockNotificationAndRetryAreStored()
        {
            XElement settings = Export("-userConsent=Enable", "-lockSettings=disable", "-updatesNotification=enable", "-maxRetry=3");

            Assert.Equal("true false true 3", string.Join(" ", new[] { "UserConsent", "LockSettings", "UpdatesNotification", "MaxRetry" }.Select(name => Value(settings, "General/" + name))));
            Assert.Equal(107, Run("/configure", "-maxRetry=4").Code);
            Assert.Equal(107, Run("/configure", "-userConsent=yes").Code);
        }

        /// <summary>
        /// Deferral needs the stored Deferred action, and enabling restart deferral its interval and count.
        /// </summary>
        [Fact]
        public void DeferralIsStoredUnderTheDeferredAction()
        {
            Assert.Equal(0, Run("/configure", "-scheduleAction=Deferred").Code);
            Assert.Equal(107, Run("/configure", "-systemRestartDeferral=enable", "-deferralRestartInterval=12").Code);

            XElement settings = Export("-systemRestartDeferral=enable", "-deferralRestartInterval=12", "-deferralRestartCount=3", "-installationDeferral=enable", "-deferralInstallInterval=99", "-deferralInstallCount=9");

            Assert.Equal("true 12 3 true 99 9", string.Join(" ", new[] { "RestartDeferral", "RestartDeferralInterval", "RestartDeferralCount", "InstallDeferral", "InstallDeferralInterval", "InstallDeferralCount" }.Select(name => Value(settings, "Schedule/" + name))));
            Assert.Equal(107, Run("/configure", "-deferralRestartCount=10").Code);
        }

        /// <summary>
        /// An exported file imports into another settings folder; an empty or foreign file is refused.
        /// </summary>
        [Fact]
        public void ExportedSettingsImportElsewhere()
        {
            string file = Path.Combine(home, "TorritixCommandUpdateSettings.xml");
            Export("-scheduleDaily=23:45", "-biosPassword=bios1");
            using var other = new ConfigureCommandTests();

            XElement settings = other.Export("-importSettings=" + file);

            Assert.Equal("Daily 23:45 bios1", Value(settings, "Schedule/ScheduleType") + " " + Value(settings, "Schedule/Time") + " " + Value(settings, "General/BiosPassword"));
            File.WriteAllText(file, "<Other />");
            Assert.Equal(1506 & 0xFF, Run("/configure", "-importSettings=" + file).Code);
            File.WriteAllText(file, string.Empty);
            Assert.Equal(1506 & 0xFF, Run("/configure", "-importSettings=" + file).Code);
        }

        /// <summary>
        /// Restoring defaults drops every stored setting.
        /// </summary>
        [Fact]
        public void RestoreDefaultsDropsStoredSettings()
        {
            Assert.Equal(0, Run("/configure", "-userConsent=enable", "-scheduleAction=Deferred").Code);

            XElement settings = Export("-restoreDefaults");

            Assert.Equal(string.Empty, Value(settings, "General/UserConsent") + Value(settings, "Schedule/AutomationMode"));
        }

        /// <summary>
        /// -silent keeps the console quiet while -outputLog writes messages and errors to the file.
        /// </summary>
        [Fact]
        public void SilentAndOutputLog()
        {
            string log = Path.Combine(home, "logs", "cli.log");

            var result = Run("/configure", "-SILENT", "-outputLog=" + log, "-maxRetry=2");
            var refused = Run("/configure", "-silent", "-OutputLog=" + log, "-maxRetry=5");

            Assert.Equal((0, string.Empty, string.Empty), result);
            Assert.Equal((107, string.Empty, string.Empty), refused);
            Assert.Contains("[INFO] '-maxRetry' setting updated with value '2'.", File.ReadAllText(log));
            Assert.Contains("[ERROR] Invalid values provided for option: '-maxRetry=5'.", File.ReadAllText(log));
            Assert.Contains("'-maxRetry' setting updated with value '2'.", Run("/configure", "-maxRetry=2").Output);
        }
    }
}
