/*
 * Stand-in for the maker's logging service: writes formatted lines with time, level and source
 * type to a log file.
 */
using System;
using System.IO;

namespace Telvibex.LoggingService
{
    public partial interface ILoggingService
    {
        void InfoFormat(Type source, string format, params object[] args);
        void WarnFormat(Type source, string format, params object[] args);
        void ErrorFormat(Type source, string format, params object[] args);
    }

    public partial class LoggingService : ILoggingService
    {
        private static readonly object Sync = new object();

        public static string LogFilePath { get; set; } = Path.Combine(Path.GetTempPath(), "VelvaTra", "VelvaTra.log");

        public void InfoFormat(Type source, string format, params object[] args) => Write("INFO", source, format, args);

        public void WarnFormat(Type source, string format, params object[] args) => Write("WARN", source, format, args);

        public void ErrorFormat(Type source, string format, params object[] args) => Write("ERROR", source, format, args);

        /// <summary>Starts the current log file anew.</summary>
        public static void ResetCurrentFileAppenderLogfile()
        {
            lock (Sync)
            {
                if (File.Exists(LogFilePath)) File.WriteAllText(LogFilePath, string.Empty);
            }
        }

        private static void Write(string level, Type source, string format, object[] args)
        {
            var text = args == null || args.Length == 0 ? format : string.Format(format, args);
            lock (Sync)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(LogFilePath));
                File.AppendAllText(LogFilePath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {level} {source?.FullName}: {text}{Environment.NewLine}");
            }
        }
    }
}
