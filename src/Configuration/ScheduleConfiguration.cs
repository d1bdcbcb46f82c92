using System;
using System.Collections.Generic;
using UserSettings = Torritix.Asimov.UserSettings.Configuration;


namespace Torritix.DCU.CLI.Configuration
{
    /// <summary>
    /// Used to handle main schedule configuration
    /// </summary>
    internal static class ScheduleConfiguration
    {
        /// <summary>
        /// Get the time options as in 24 hour clock
        /// </summary>
        internal static List<string> TimeOptions
        {
            // Builds the list fresh on every read: 96 entries from 00:00 to 23:45 in 15-minute
            // steps, for example 00:00, 00:15, ..., 23:45.
            get
            {
                var timeOptions = new List<string>();

                for (int i = 0; i < 24; i++)
                {
                    for (int j = 0; j < 60; j += 15)
                    {
                        // Only the time part matters. Today's date is added just so the HH:mm
                        // format can be applied.
                        timeOptions.Add(DateTime.Today.Add(new TimeSpan(i, j, 0)).ToString("HH:mm"));
                    }
                }

                return timeOptions;
            }
        }

        /// <summary>
        /// Get the week day of the user provided option
        /// </summary>
        internal static Dictionary<string, DayOfWeek> weekDaysDict = new Dictionary<string, DayOfWeek>(StringComparer.OrdinalIgnoreCase)
        {
            {"Mon", DayOfWeek.Monday},
            {"Tue", DayOfWeek.Tuesday},
            {"Wed", DayOfWeek.Wednesday},
            {"Thu", DayOfWeek.Thursday},
            {"Fri", DayOfWeek.Friday},
            {"Sat", DayOfWeek.Saturday},
            {"Sun", DayOfWeek.Sunday},
        };

        /// <summary>
        /// Get the week number as per user provided
        /// </summary>
        internal static Dictionary<string, UserSettings.Constants.WeekOfMonthOption> weekNumberDict = new Dictionary<string, UserSettings.Constants.WeekOfMonthOption>(StringComparer.OrdinalIgnoreCase)
        {
            {"first", UserSettings.Constants.WeekOfMonthOption.First},
            {"second", UserSettings.Constants.WeekOfMonthOption.Second},
            {"third", UserSettings.Constants.WeekOfMonthOption.Third},
            {"fourth", UserSettings.Constants.WeekOfMonthOption.Fourth},
            {"last", UserSettings.Constants.WeekOfMonthOption.Last},
        };
    }

}
