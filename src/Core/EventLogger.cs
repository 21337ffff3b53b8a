// Writes to the Windows event log (Application), where problems go that the program log cannot take.
using System;
using System.Diagnostics;

internal static class EventLogger
{
    public const string EventSourceName = "cylelin.ui";

    public static void LogException(Exception exception)
    {
        Write(exception == null ? string.Empty : exception.ToString(), EventLogEntryType.Error);
    }

    public static void LogMessage(string message)
    {
        Write(message, EventLogEntryType.Warning);
    }

    private static void Write(string message, EventLogEntryType type)
    {
        try
        {
            EventLog.WriteEntry(EventSourceName, message ?? string.Empty, type);
        }
        catch
        {
            // no event log here (no rights to create the source, or not Windows): standard error instead
            try { Console.Error.WriteLine(EventSourceName + ": " + message); } catch { }
        }
    }
}
