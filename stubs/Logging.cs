// Stand-in for the Torritix.Asimov framework, which is not available here: a logger that appends
// lines to a file.
using System;
using System.IO;

namespace Torritix.Asimov.Logging
{
    /// <summary>
    /// Appends log lines with their time and level to a file.
    /// </summary>
    public static class FileLogger
    {
        /// <summary>
        /// Appends one entry to the file, creating its folder where needed.
        /// </summary>
        /// <param name="file">The log file</param>
        /// <param name="level">The level, such as INFO or DEBUG</param>
        /// <param name="message">The message</param>
        /// <param name="ex">The exception to write after the message, or null</param>
        public static void Write(string file, string level, string message, Exception ex = null)
        {
            string path = Path.GetFullPath(file);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + level + "] " + message
                + (ex == null ? string.Empty : Environment.NewLine + ex) + Environment.NewLine);
        }
    }
}
