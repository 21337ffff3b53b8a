// Deletes files that may still be locked (by an editor, a scanner): retries for a while, and a file that stays
// locked is noted in the settings folder and deleted at the next start (Initialize).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

internal static class FileLockHelper
{
    private static readonly object sync = new object();

    private static string PendingListPath => Path.Combine(SettingsFile.RootFolder, "pending-deletes.txt");

    // At start: delete the files left locked last time.
    public static void Initialize()
    {
        string[] pending;
        lock (sync)
        {
            if (!File.Exists(PendingListPath))
                return;
            pending = File.ReadAllLines(PendingListPath).Where(line => line.Length > 0).Distinct().ToArray();
            File.Delete(PendingListPath);
        }
        foreach (string path in pending)
            TryDelete(path, 0);
    }

    // Deletes the file, retrying up to timeoutMs while it is locked; false (and noted for the next start) if it stays.
    public static bool TryDelete(string path, int timeoutMs)
    {
        if (string.IsNullOrEmpty(path))
            return true;
        DateTime until = DateTime.UtcNow.AddMilliseconds(Math.Max(0, timeoutMs));
        while (true)
        {
            try
            {
                if (LongPathFile.FileExists(path))
                    LongPathFile.DeleteFile(path);
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                if (DateTime.UtcNow >= until)
                {
                    Logger.LogWarning(string.Format("Cannot delete {0}, it will be deleted at the next start: {1}", path, ex.Message));
                    NotePending(path);
                    return false;
                }
                Thread.Sleep(100);
            }
        }
    }

    private static void NotePending(string path)
    {
        try
        {
            lock (sync)
                File.AppendAllLines(PendingListPath, new[] { path });
        }
        catch (Exception ex)
        {
            Logger.LogWarning("Cannot note a file to delete later: " + ex.Message);
        }
    }
}
