using cylelin.ui;
using System;
using System.Collections.Generic;
using System.Diagnostics;

/// <summary>Shows the overall transfer progress on the taskbar</summary>
internal static class TaskbarProgress
{
    #region  Fields

    /// <summary>The timer for progress events update</summary>
    private static readonly CallbackTimer timer = new CallbackTimer { Interval = 1000, Enabled = true, TickCallback = (_, e) => UpdateProgress() };

    #endregion

    /// <summary>The current progress</summary>
    private static readonly Dictionary<int, long[]> progress = new Dictionary<int, long[]>();

    #region Public methods

    /// <summary>Adds the given transfer</summary>
    /// <param name="request">The transfer.</param>
    public static void RegisterTask(BaseRequest request)
    {
        // Segmented downloads are never added, so later progress and total calls for them find no
        // entry and do nothing.
        if (request is SegmentedDownload)
        {
            return;
        }

        // Every access to the dictionary takes this lock, since the timer reads it while transfers
        // update it.
        lock (progress)
        {
            // Do not add the same twice because of the retry counter
            if (!progress.ContainsKey(request.InstanceId))
            {
                // Each entry holds transferred bytes then total bytes; the total is stored only
                // here and never updated later.
                progress.Add(request.InstanceId, new[] { 0L, request.totalBytes });
            }
        }
    }

    /// <summary>Called when a part of the transfer has been completed</summary>
    /// <param name="request">The transfer</param>
    public static void SetTaskProgress(BaseRequest request)
    {
        lock (progress)
        {
            if (progress.ContainsKey(request.InstanceId))
            {
                progress[request.InstanceId][0] = request.transferredBytes;
            }
        }
    }

    /// <summary>Called when the transfer has been completed</summary>
    /// <param name="request">The transfer.</param>
    public static void SetTaskTotal(BaseRequest request)
    {
        lock (progress)
        {
            if (progress.ContainsKey(request.InstanceId))
            {
                // The done count becomes the request's total, so a finished transfer counts as
                // fully complete.
                progress[request.InstanceId][0] = request.totalBytes;
            }
        }
    }

    /// <summary>Called when all transfers have been cancelled</summary>
    public static void ClearTasks()
    {
        lock (progress)
        {
            progress.Clear();
        }

        // The taskbar is cleared at once rather than waiting for the next tick.
        ClearProgress();
    }

    #endregion

    #region Private methods

    /// <summary>Updates the taskbar with the overall progress</summary>
    private static void UpdateProgress()
    {
        // Stopping and restarting makes the next tick come a full interval after this update ends.
        timer.Stop();
        long total, done;
        lock (progress)
        {
            // Count KPI
            done = 0;
            total = 0;
            foreach (var key in progress.Keys)
            {
                done += progress[key][0];
                total += progress[key][1];
            }
        }

        // With nothing done or no known total, the previous taskbar value stays and no division by
        // zero occurs.
        if (done > 0 && total > 0)
        {
            // Integer division truncates; for example, 250 of 1000 bytes gives 250 * 100 / 1000 =
            // 25 percent.
            SetProgressValue((ulong)(done * 100 / total));
        }

        timer.Start();
    }

    /// <summary>Sets the taskbar progress value</summary>
    /// <param name="percent">The progress in percent</param>
    private static void SetProgressValue(ulong percent)
    {
        // Any exception here is swallowed, so updating the taskbar never throws to the caller.
        try
        {
            if (NativeMethods.ah(MainWindowHandle))
            {
                NativeMethods.dte.b(MainWindowHandle, percent, 100);
            }
        }
        catch
        {
            // don't care
        }
    }

    /// <summary>Clears the taskbar progress</summary>
    private static void ClearProgress()
    {
        try
        {
            if (NativeMethods.ah(MainWindowHandle))
            {
                NativeMethods.dte.a(MainWindowHandle, 0);
            }
        }
        catch
        {
            // don't care
        }
    }

    /// <summary>The main window handle of the process</summary>
    private static IntPtr MainWindowHandle
    {
        get
        {
            return Process.GetCurrentProcess().MainWindowHandle;
        }
    }

    #endregion
}
