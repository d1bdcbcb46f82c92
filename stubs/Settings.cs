// Stand-in for the Torritix.Asimov framework, which is not available here: the stored update
// settings, kept as one XML file under the user's local application data folder. Passwords are
// kept as given; nothing is encrypted.
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace Torritix.Asimov.UserSettings.Configuration
{
    /// <summary>
    /// The stored update settings, loaded from the settings file on first use.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// The name of the root element of a settings file.
        /// </summary>
        private const string RootName = "Settings";

        /// <summary>
        /// The settings in memory, or null before the first use.
        /// </summary>
        private static XElement root;

        /// <summary>
        /// Gets the path of the settings file.
        /// </summary>
        public static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "Torritix", "CommandUpdate", "Settings.xml");

        /// <summary>
        /// Gets the settings in memory, loading them from the settings file on first use.
        /// </summary>
        private static XElement Root
        {
            get
            {
                if (root == null)
                {
                    root = File.Exists(FilePath) ? Read(FilePath) : new XElement(RootName);
                }

                return root;
            }
        }

        /// <summary>
        /// Writes the settings in memory back to the settings file.
        /// </summary>
        public static void PersistDirtyViewItems()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            Root.Save(FilePath);
        }

        /// <summary>
        /// Writes the settings in memory to a file.
        /// </summary>
        /// <param name="file">The file to write</param>
        public static void Export(string file)
        {
            Root.Save(file);
        }

        /// <summary>
        /// Replaces the settings in memory with those of an exported file.
        /// </summary>
        /// <param name="file">The file to read</param>
        public static void Import(string file)
        {
            root = Read(file);
        }

        /// <summary>
        /// Puts every setting back to its default.
        /// </summary>
        public static void RestoreDefaults()
        {
            root = new XElement(RootName);
        }

        /// <summary>
        /// Reads a settings file.
        /// </summary>
        /// <param name="file">The file to read</param>
        /// <returns>Its root element</returns>
        private static XElement Read(string file)
        {
            XElement element = XElement.Load(file);
            if (element.Name != RootName)
            {
                throw new InvalidDataException("'" + file + "' is not a settings file.");
            }

            return element;
        }

        /// <summary>
        /// Gets a stored value, or the type's default where none is stored.
        /// </summary>
        /// <typeparam name="T">The type of the value</typeparam>
        /// <param name="group">The group of the setting</param>
        /// <param name="name">The name of the setting</param>
        /// <returns>The value</returns>
        private static T Get<T>(string group, [CallerMemberName] string name = null)
        {
            XElement element = Root.Element(group)?.Element(name);
            return element == null ? default : Parse<T>(element.Value);
        }

        /// <summary>
        /// Gets a stored list, or an empty one where none is stored.
        /// </summary>
        /// <typeparam name="T">The type of the items</typeparam>
        /// <param name="group">The group of the setting</param>
        /// <param name="name">The name of the setting</param>
        /// <returns>The items</returns>
        private static T[] GetList<T>(string group, [CallerMemberName] string name = null)
        {
            return Root.Element(group)?.Element(name)?.Elements().Select(item => Parse<T>(item.Value)).ToArray() ?? new T[0];
        }

        /// <summary>
        /// Converts stored text to a value.
        /// </summary>
        /// <typeparam name="T">The type of the value</typeparam>
        /// <param name="text">The stored text</param>
        /// <returns>The value</returns>
        private static T Parse<T>(string text)
        {
            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(text);
        }

        /// <summary>
        /// Stores a value or a list, replacing what was stored before.
        /// </summary>
        /// <param name="group">The group of the setting</param>
        /// <param name="value">The value or list</param>
        /// <param name="name">The name of the setting</param>
        private static void Set(string group, object value, [CallerMemberName] string name = null)
        {
            XElement parent = Root.Element(group);
            if (parent == null)
            {
                parent = new XElement(group);
                Root.Add(parent);
            }

            parent.Element(name)?.Remove();
            parent.Add(new XElement(name, value is Array list ? list.Cast<object>().Select(item => new XElement("Item", item)) : value));
        }

        /// <summary>
        /// Schedule of the update runs.
        /// </summary>
        public static class Schedule
        {
            /// <summary>Gets or sets how often updates are looked for.</summary>
            public static Constants.ScheduleTypes ScheduleType { get => Get<Constants.ScheduleTypes>(nameof(Schedule)); set => Set(nameof(Schedule), value); }

            /// <summary>Gets or sets what a scheduled run does.</summary>
            public static Constants.AutomationModes AutomationMode { get => Get<Constants.AutomationModes>(nameof(Schedule)); set => Set(nameof(Schedule), value); }

            /// <summary>Gets or sets the time of day, as HH:mm.</summary>
            public static string Time { get => Get<string>(nameof(Schedule)); set => Set(nameof(Schedule), value); }

            /// <summary>Gets or sets the day of a weekly or monthly schedule.</summary>
            public static DayOfWeek Day { get => Get<DayOfWeek>(nameof(Schedule)); set => Set(nameof(Schedule), value); }

            /// <summary>Gets or sets the week of a monthly schedule.</summary>
            public static Constants.WeekOfMonthOption WeekOfMonth { get => Get<Constants.WeekOfMonthOption>(nameof(Schedule)); set => Set(nameof(Schedule), value); }

            /// <summary>Gets or sets whether the restart may be deferred.</summary>
            public static bool RestartDeferral { get => Get<bool>(nameof(Schedule)); set => Set(nameof(Schedule), value); }

            /// <summary>Gets or sets the hours between restart reminders.</summary>
            public static int RestartDeferralInterval { get => Get<int>(nameof(Schedule)); set => Set(nameof(Schedule), value); }

            /// <summary>Gets or sets how often the restart may be deferred.</summary>
            public static int RestartDeferralCount { get => Get<int>(nameof(Schedule)); set => Set(nameof(Schedule), value); }

            /// <summary>Gets or sets whether the installation may be deferred.</summary>
            public static bool InstallDeferral { get => Get<bool>(nameof(Schedule)); set => Set(nameof(Schedule), value); }

            /// <summary>Gets or sets the hours between installation reminders.</summary>
            public static int InstallDeferralInterval { get => Get<int>(nameof(Schedule)); set => Set(nameof(Schedule), value); }

            /// <summary>Gets or sets how often the installation may be deferred.</summary>
            public static int InstallDeferralCount { get => Get<int>(nameof(Schedule)); set => Set(nameof(Schedule), value); }
        }

        /// <summary>
        /// General settings.
        /// </summary>
        public static class General
        {
            /// <summary>Gets or sets when the settings were last modified.</summary>
            public static string SettingsModifiedTime { get => Get<string>(nameof(General)); set => Set(nameof(General), value); }

            /// <summary>Gets or sets whether the user consented to share data.</summary>
            public static bool UserConsent { get => Get<bool>(nameof(General)); set => Set(nameof(General), value); }

            /// <summary>Gets or sets whether the settings are locked.</summary>
            public static bool LockSettings { get => Get<bool>(nameof(General)); set => Set(nameof(General), value); }

            /// <summary>Gets or sets whether update notifications are shown.</summary>
            public static bool UpdatesNotification { get => Get<bool>(nameof(General)); set => Set(nameof(General), value); }

            /// <summary>Gets or sets how often a failed update is tried again.</summary>
            public static int MaxRetry { get => Get<int>(nameof(General)); set => Set(nameof(General), value); }

            /// <summary>Gets or sets the BIOS password.</summary>
            public static string BiosPassword { get => Get<string>(nameof(General)); set => Set(nameof(General), value); }

            /// <summary>Gets or sets whether BitLocker is suspended for BIOS updates.</summary>
            public static bool AutoSuspendBitLocker { get => Get<bool>(nameof(General)); set => Set(nameof(General), value); }

            /// <summary>Gets or sets the catalog locations.</summary>
            public static string[] CatalogLocations { get => GetList<string>(nameof(General)); set => Set(nameof(General), value); }

            /// <summary>Gets or sets whether the default source location is used.</summary>
            public static bool DefaultSourceLocation { get => Get<bool>(nameof(General)); set => Set(nameof(General), value); }

            /// <summary>Gets or sets the folder updates are downloaded to.</summary>
            public static string DownloadLocation { get => Get<string>(nameof(General)); set => Set(nameof(General), value); }

            /// <summary>
            /// Custom proxy settings.
            /// </summary>
            public static class CustomProxySettings
            {
                /// <summary>Gets or sets whether the custom proxy is used.</summary>
                public static bool Enabled { get => Get<bool>(nameof(CustomProxySettings)); set => Set(nameof(CustomProxySettings), value); }

                /// <summary>Gets or sets whether the proxy needs a user name and password.</summary>
                public static bool Authentication { get => Get<bool>(nameof(CustomProxySettings)); set => Set(nameof(CustomProxySettings), value); }

                /// <summary>Gets or sets the proxy host.</summary>
                public static string Host { get => Get<string>(nameof(CustomProxySettings)); set => Set(nameof(CustomProxySettings), value); }

                /// <summary>Gets or sets the proxy port, 0 where none is set.</summary>
                public static int Port { get => Get<int>(nameof(CustomProxySettings)); set => Set(nameof(CustomProxySettings), value); }

                /// <summary>Gets or sets the proxy user name.</summary>
                public static string UserName { get => Get<string>(nameof(CustomProxySettings)); set => Set(nameof(CustomProxySettings), value); }

                /// <summary>Gets or sets the proxy password.</summary>
                public static string Password { get => Get<string>(nameof(CustomProxySettings)); set => Set(nameof(CustomProxySettings), value); }
            }
        }

        /// <summary>
        /// Advanced driver restore settings.
        /// </summary>
        public static class AdvancedDriverRestore
        {
            /// <summary>Gets or sets whether advanced driver restore is on.</summary>
            public static bool Enabled { get => Get<bool>(nameof(AdvancedDriverRestore)); set => Set(nameof(AdvancedDriverRestore), value); }

            /// <summary>Gets or sets the driver library location.</summary>
            public static string DriverLibraryLocation { get => Get<string>(nameof(AdvancedDriverRestore)); set => Set(nameof(AdvancedDriverRestore), value); }
        }

        /// <summary>
        /// Which updates are looked for.
        /// </summary>
        public static class UpdateFilter
        {
            /// <summary>Gets or sets the update types, empty for all.</summary>
            public static Constants.UpdateTypes[] UpdateTypes { get => GetList<Constants.UpdateTypes>(nameof(UpdateFilter)); set => Set(nameof(UpdateFilter), value); }

            /// <summary>Gets or sets the severities, empty for all.</summary>
            public static Constants.UpdateSeverities[] UpdateSeverities { get => GetList<Constants.UpdateSeverities>(nameof(UpdateFilter)); set => Set(nameof(UpdateFilter), value); }

            /// <summary>Gets or sets the device categories, empty for all.</summary>
            public static Constants.DeviceCategories[] DeviceCategories { get => GetList<Constants.DeviceCategories>(nameof(UpdateFilter)); set => Set(nameof(UpdateFilter), value); }
        }
    }
}
