using System;

using Torritix.Asimov.Logging;

namespace Torritix.DCU.CLI.Log
{
    /// <summary>
    /// Writes the program's messages to the console and to the log file named by -outputLog.
    /// </summary>
    public static class CliLog
    {
        /// <summary>
        /// Gets or sets a value indicating whether nothing is written to the console (-silent).
        /// </summary>
        public static bool Silent { get; set; }

        /// <summary>
        /// Gets or sets the log file named by -outputLog, or null.
        /// </summary>
        public static string OutputLog { get; set; }

        /// <summary>
        /// Writes a message to the console, errors to standard error, and to the log file.
        /// </summary>
        /// <param name="message">The message</param>
        /// <param name="isError">Whether the message tells of an error</param>
        public static void LogInfo(string message, bool isError = false)
        {
            if (!Silent)
            {
                (isError ? Console.Error : Console.Out).WriteLine(message);
            }

            if (!string.IsNullOrEmpty(OutputLog))
            {
                FileLogger.Write(OutputLog, isError ? "ERROR" : "INFO", message);
            }
        }

        /// <summary>
        /// Writes a message with its exception to the log file only.
        /// </summary>
        /// <param name="message">The message</param>
        /// <param name="ex">The exception</param>
        public static void LogDebug(string message, Exception ex)
        {
            if (!string.IsNullOrEmpty(OutputLog))
            {
                FileLogger.Write(OutputLog, "DEBUG", message, ex);
            }
        }
    }
}
