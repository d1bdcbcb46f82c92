// Stand-in for the Torritix.Asimov framework, which is not available here: the setting kinds
// that the command line stores.
namespace Torritix.Asimov.UserSettings.Configuration
{
    /// <summary>
    /// Kinds of values held by the stored settings.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// What a scheduled run does with the updates it finds.
        /// </summary>
        public enum AutomationModes
        {
            /// <summary>Only tell that updates are available.</summary>
            NotifyAvailableUpdates,
            /// <summary>Download the updates, then tell.</summary>
            DownloadAndNotify,
            /// <summary>Download and install the updates, then tell.</summary>
            DownloadInstallAndNotify,
            /// <summary>Install the updates with the deferral settings.</summary>
            Deferred
        }

        /// <summary>
        /// The week of the month a monthly schedule runs in.
        /// </summary>
        public enum WeekOfMonthOption
        {
            /// <summary>The first week.</summary>
            First,
            /// <summary>The second week.</summary>
            Second,
            /// <summary>The third week.</summary>
            Third,
            /// <summary>The fourth week.</summary>
            Fourth,
            /// <summary>The last week.</summary>
            Last
        }

        /// <summary>
        /// How often the updates are looked for.
        /// </summary>
        public enum ScheduleTypes
        {
            /// <summary>When the framework decides.</summary>
            Auto,
            /// <summary>Only when the user asks.</summary>
            Manual,
            /// <summary>Every day.</summary>
            Daily,
            /// <summary>Every week.</summary>
            Weekly,
            /// <summary>Every month.</summary>
            Monthly
        }

        /// <summary>
        /// Kinds of updates the filter lets through.
        /// </summary>
        public enum UpdateTypes
        {
            /// <summary>BIOS updates.</summary>
            Bios,
            /// <summary>Firmware updates.</summary>
            Firmware,
            /// <summary>Driver updates.</summary>
            Driver,
            /// <summary>Application updates.</summary>
            Application,
            /// <summary>Utility updates.</summary>
            Utility,
            /// <summary>Any other updates.</summary>
            Others
        }

        /// <summary>
        /// Severities of updates the filter lets through.
        /// </summary>
        public enum UpdateSeverities
        {
            /// <summary>Security updates.</summary>
            Security,
            /// <summary>Critical updates.</summary>
            Critical,
            /// <summary>Recommended updates.</summary>
            Recommended,
            /// <summary>Optional updates.</summary>
            Optional
        }

        /// <summary>
        /// Device categories the filter lets through.
        /// </summary>
        public enum DeviceCategories
        {
            /// <summary>Audio devices.</summary>
            Audio,
            /// <summary>Video devices.</summary>
            Video,
            /// <summary>Network devices.</summary>
            Network,
            /// <summary>Storage devices.</summary>
            Storage,
            /// <summary>Input devices.</summary>
            Input,
            /// <summary>Chipsets.</summary>
            Chipset,
            /// <summary>Any other devices.</summary>
            Others
        }
    }
}
