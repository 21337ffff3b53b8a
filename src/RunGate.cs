/*
 * Holds actions behind a one-shot phase. After TryBegin succeeds, RunOrQueue stores each action
 * until Drain runs them in order. Outside that phase, actions run at once on the caller's thread.
 * RunWhenAllComplete uses RunOrQueue to run one callback after every given gate has drained.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

internal sealed class RunGate
{
    private bool initialized;
    private bool attempted;
    internal readonly object SyncGate = new object();
    private List<Action> actions;

    public bool TryBegin(Action init = null)
    {
        lock (SyncGate)
        {
            // A second TryBegin fails both while the phase is open and while a Drain is still
            // running the queue.
            if (this.initialized || this.attempted)
                return false;
            init?.Invoke();
            this.initialized = true;
            return true;
        }
    }

    public bool IsBusy
    {
        get
        {
            lock (SyncGate)
                return this.initialized || attempted;
        }
    }

    public void RunOrQueue(Action action)
    {
        lock (SyncGate)
        {
            if (this.initialized)
            {
                var list = this.actions;
                if (list == null) this.actions = list = new List<Action>();
                list.Add(action);
                return;
            }
        }
        // Runs outside the lock, so a slow action does not block other callers.
        action();
    }

    public void Drain()
    {
        List<Action> list;
        lock (SyncGate)
        {
            if (!initialized)
                return;
            this.initialized = false;
            list = this.actions;
            // attempted stays set until the queued actions finish, so TryBegin cannot reopen the
            // gate mid-drain.
            this.attempted = true;
            this.actions = null;
        }

        try
        {
            if (list != null)
                foreach (var action in list)
                    try
                    {
                        action();
                    }
                    catch (Exception ex)
                    {
                        // Each failure is logged and the remaining actions still run.
                        Logger.LogWarning(string.Format(ResourceStrings.GetString(188876), ex));
                    }
        }
        finally
        {
            lock (SyncGate)
            {
                this.attempted = false;
            }
        }
    }

    public static void RunWhenAllComplete(IEnumerable<RunGate> items, Action final)
    {
        // Distinct stops a gate listed twice from decrementing the counter twice. With three gates
        // the counter goes 3, 2, 1, 0, and final runs on the last decrement.
        var remaining = items.Distinct().ToArray();

        var counter = remaining.Length;

        if (counter == 0)
        {
            final();
            return;
        }

        foreach (var item in remaining)
            item.RunOrQueue(() =>
                { if (Interlocked.Decrement(ref counter) == 0) final(); });
    }
}
