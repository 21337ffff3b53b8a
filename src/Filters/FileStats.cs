// FileStats: what is known of a file without reading it again: a rich-filter rule's file, or an entry of an archive (DocumentWriter).
using System;

internal sealed class FileStats
{
    /// <summary>The file's length in bytes.</summary>
    public long Size;

    /// <summary>The entry's name (path inside the archive).</summary>
    public string rb_ = string.Empty;

    /// <summary>True when the entry is a folder.</summary>
    public bool di;

    /// <summary>The entry's last modification time.</summary>
    public DateTime qq_;

    /// <summary>The bytes the entry takes in the archive (removing it frees them).</summary>
    public long de;
}
