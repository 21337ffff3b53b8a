/*
 * Turns bursts of file-system change notifications for one file into a single Changed event. Each
 * notification restarts a one-shot 500 ms timer, and Changed is raised only when that timer fires.
 * The timer and the watcher are shared under one lock, and Dispose tears both down.
 */
using System;
using System.IO;
using System.Threading;

internal sealed class FileChangeWatcher : IDisposable
{
    public event EventHandler Changed;

    private readonly Object sync = new Object();
    private readonly FileSystemWatcher watcher;
    private readonly string path;
    /// <summary>
    /// Holds the pending one-shot timer. It is replaced on every notification, so only the most
    /// recent one can fire.
    /// </summary>
    private Timer timer;

    /// <summary>
    /// Resolves the argument to an absolute path, then watches only that file name inside its
    /// directory.
    /// </summary>
    public FileChangeWatcher(string a)
    {
        path = LongPathFile.GetAbsolutePath(a);

        watcher = new FileSystemWatcher
        {
            Path = LongPathFile.GetDirectoryName(path),
            Filter = LongPathFile.GetFileName(path),
            NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.CreationTime | NotifyFilters.Size,
            EnableRaisingEvents = true
        };
        watcher.Changed += OnWatcherChanged;
    }

    /// <summary>
    /// Acts as a debounce. If writes arrive at 0, 200 and 400 ms, each one disposes the previous
    /// timer, so Changed fires once, at about 900 ms.
    /// </summary>
    private void OnWatcherChanged(object a, FileSystemEventArgs b)
    {
        lock (sync)
        {
            timer?.Dispose();
            timer = new Timer(OnTimer, null, 500, Timeout.Infinite);
        }
    }

    private void RaiseChanged()
    {
        var handler = Changed;

        // Runs on a thread-pool timer thread, so subscribers must not assume any particular
        // thread.
        handler?.Invoke(this, EventArgs.Empty);
    }

    public void Dispose()
    {
        lock (sync)
        {
            watcher.Dispose();
            timer?.Dispose();
        }
    }

    private void OnTimer(object a)
    {
        RaiseChanged();
    }
}
