/*
 * Holds timestamped log lines, which ToString formats and Parse reads back, plus a lazily built
 * map between kind numbers 0 to 3 and their names. Kinds 2 and 3 count as errors and kind 1 as a
 * warning.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Parse treats a result of -1, the default passed to the base map, as an unknown kind name.
/// </summary>
internal sealed class EntryKinds : CaseInsensitiveMap<int>
{
    public static EntryKinds Instance => Subject.Value;

    private EntryKinds() : base(new Dictionary<int, string> { { 0, ResourceStrings.GetString(191837) }, { 1, ResourceStrings.GetString(172654) }, { 2, ResourceStrings.GetString(172652) }, { 3, ResourceStrings.GetString(172650) } }, -1, null)
    {
    }

    private static readonly Lazy<EntryKinds> Subject = new Lazy<EntryKinds>(() => new EntryKinds());
}

internal sealed class LogEntry
{

    public int Kind;
    public bool IsError => (Kind == 2 || Kind == 3);
    public bool IsWarning => (Kind == 1);
    public string Message = string.Empty;

    /// <summary>
    /// Defaults to the time of creation; Parse replaces it with the parsed timestamp.
    /// </summary>
    private DateTime _startDate = DateTime.Now;

    public LogEntry(int kind, string message)
    {
        Kind = kind;
        Message = message;
    }
    private LogEntry()
    {
    }

    public bool IsEmpty => string.IsNullOrEmpty(Message);

    public override string ToString()
    {
        return string.Concat(ResourceStrings.GetString(172423), EntryKinds.Instance[Kind], ResourceStrings.GetString(172514), string.Format(ResourceStrings.GetString(172333), _startDate.Year, _startDate.Month, _startDate.Day, _startDate.Hour, _startDate.Minute, _startDate.Second), Message);
    }
    public static LogEntry Parse(string text)
    {
        int separatorPosition = default;
        // Expects the kind name as the single character at index 1, the timestamp from index 5 up
        // to the next ']', and the message after that bracket. Every failure returns the shared
        // Empty instance rather than null.
        if (string.IsNullOrEmpty(text) || text.Length < 16)
            return Empty;
        var kind = EntryKinds.Instance[text.Substring(1, 1)];
        if (-1 == kind)
            return Empty;
        var startsAt = 5;
        separatorPosition = text.IndexOf(']', startsAt);
        // A ']' at index 5 would mean an empty timestamp, so it is rejected.
        if (separatorPosition <= startsAt)
            return Empty;
        if (!DateTime.TryParse(text.Substring(startsAt, separatorPosition - startsAt), out var startDate))
            return Empty;
        // Surrounding whitespace is trimmed, so the message may come back empty and IsEmpty is
        // then true.
        var message = text.Substring(separatorPosition + 1).Trim();
        return new LogEntry(kind, message) { _startDate = startDate };
    }

    /// <summary>
    /// Empty has a blank Message, so IsEmpty is true for it.
    /// </summary>
    public static LogEntry Empty = new LogEntry();
}
internal sealed class LogEventArgs : EventArgs
{
    public LogEntry[] Entries;
    public LogEventArgs(LogEntry[] entries) { Entries = entries; }
}
