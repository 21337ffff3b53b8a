// Runs the requests of dialogs in the background (a pool of two workers); the dialog's handler is called when one ends.
using System;
using System.Collections.Generic;
using System.Linq;

internal static class BackgroundRunner
{
    private static readonly WorkerPool pool = new WorkerPool(2);
    private static readonly List<BaseRequest> started = new List<BaseRequest>();

    // Queues the request; completed (when given) becomes its Completed handler.
    public static void RunAsync(BaseRequest request, EventHandler completed = null)
    {
        if (completed != null)
            request.Completed = completed;
        lock (started)
        {
            started.RemoveAll(item => item.IsFinished);
            started.Add(request);
        }
        pool.Dispatch(request);
    }

    // Cancels every request started here that has not finished (a dialog closes).
    public static void n()
    {
        BaseRequest[] open;
        lock (started)
        {
            open = started.Where(item => !item.IsFinished).ToArray();
            started.Clear();
        }
        foreach (BaseRequest request in open)
        {
            try
            {
                request.Cancel();
            }
            catch (Exception ex)
            {
                Logger.LogWarning("Cannot cancel a background request: " + ex.Message);
            }
        }
    }
}
