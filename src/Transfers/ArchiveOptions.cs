// Options and progress arguments of DocumentWriter (zip archives) and StreamWrapper (gzip streams) used by uploads and downloads.
using System;

/// <summary>How DocumentWriter writes ZIP64 records: Small = only for entries or archives past 4 GiB, Large = always.</summary>
internal enum CompressionSize
{
    Small = 0,
    Large = 1
}

/// <summary>How hard DocumentWriter deflates once an entry is compressed at all: Default follows the level, Best always takes the smallest output.</summary>
internal enum CompressionLevel
{
    Default = 0,
    Best = 1
}

/// <summary>The deflate strategy asked for; .NET's deflater chooses its own matching, so Default and Filtered write the same kind of stream.</summary>
internal enum CompressionStrategy
{
    Default = 0,
    Filtered = 1
}

/// <summary>Encryption of DocumentWriter's entries: a = none, d = WinZip AES-256.</summary>
internal enum aji
{
    a = 0,
    d = 3
}

/// <summary>What DocumentWriter.bt does with a file that already exists: a = throw, b = overwrite silently.</summary>
internal enum aju
{
    a = 0,
    b = 1
}

/// <summary>Direction of a StreamWrapper: a = compress (write gzip), b = decompress (read gzip).</summary>
internal enum aiw
{
    a = 0,
    b = 1
}

/// <summary>Progress of an archive being written: m = bytes of the current entry processed so far; set j to stop.</summary>
internal class ProgressEventArgs : EventArgs
{
    public long m;

    public bool j;

    public ProgressEventArgs(long bytes)
    {
        this.m = bytes;
    }
}

/// <summary>Progress of an archive being extracted: m = bytes of the current entry written so far; set j to stop.</summary>
internal sealed class ajs : ProgressEventArgs
{
    public ajs(long bytes) : base(bytes)
    {
    }
}
