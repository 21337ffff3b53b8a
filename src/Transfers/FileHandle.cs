// FileHandle: a temporary file that is deleted when the handle is disposed (download parts, preview copies, upload caches).
using System;

internal sealed class FileHandle : IDisposable
{
    /// <summary>The file's path.</summary>
    public readonly string a;

    public FileHandle(string path)
    {
        this.a = path;
    }

    public void Dispose()
    {
        if (string.IsNullOrEmpty(this.a))
        {
            return;
        }
        try
        {
            if (LongPathFile.FileExists(this.a))
            {
                LongPathFile.DeleteFileWithRetry(this.a);
            }
        }
        catch (Exception ex)
        {
            Logger.LogWarning(string.Format("Cannot delete the temporary file {0}: {1}", this.a, ex.Message));
        }
    }
}
