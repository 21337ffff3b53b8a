// The program log: writes entries (info, warning, error) to a daily file in the log folder and reports them to LogTab.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

internal static class Logger
{
    private const int RecentLimit = 200;
    private static readonly object sync = new object();
    private static readonly Queue<LogEntry> recent = new Queue<LogEntry>();

    // Raised after entries were written; LogTab shows them.
    public static event EventHandler<LogEventArgs> BatchWritten;

    // The log folder: "Logs" in the settings folder.
    public static DirectoryInfo LogDirectory => Directory.CreateDirectory(Path.Combine(SettingsFile.RootFolder, "Logs"));

    // Today's log file.
    public static string LogFilePath => Path.Combine(LogDirectory.FullName, string.Format("log-{0:yyyyMMdd}.txt", DateTime.Now));

    // The last entries written, oldest first (used by the crash report).
    public static LogEntry[] RecentEntries
    {
        get { lock (sync) return recent.ToArray(); }
    }

    public static void LogInfo(string message) => Write(0, message);

    public static void LogWarning(string message) => Write(1, message);

    public static void LogError(string message) => Write(2, message);

    // Detail written only when tracing is on (setting EnableTracing).
    public static void LogTrace(string message)
    {
        if (AppSettings.Instance.EnableTracing.Enabled)
            Write(0, message);
    }

    public static void OpenLogDirectory()
    {
        try
        {
            Process.Start(new ProcessStartInfo(LogDirectory.FullName) { UseShellExecute = true });
        }
        catch (Exception ex)
        {
            LogWarning("Cannot open the log folder: " + ex.Message);
        }
    }

    private static void Write(int kind, string message)
    {
        var entry = new LogEntry(kind, message ?? string.Empty);
        lock (sync)
        {
            recent.Enqueue(entry);
            while (recent.Count > RecentLimit)
                recent.Dequeue();
            try
            {
                File.AppendAllText(LogFilePath, entry + Environment.NewLine, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                EventLogger.LogMessage("Cannot write the log file: " + ex.Message + Environment.NewLine + entry);
            }
        }
        try
        {
            BatchWritten?.Invoke(null, new LogEventArgs(new[] { entry }));
        }
        catch (Exception ex)
        {
            EventLogger.LogException(ex);
        }
    }
}
