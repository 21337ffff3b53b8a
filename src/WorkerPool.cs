/*
 * Runs queued requests on a pool of background threads whose size follows MaxWorkers. Dispatch
 * passes each request through its run gate and, in the normal case, enqueues it in pending and
 * calls EnsureWorkers. Each worker polls the queue, moves an item into running, executes it and
 * removes it again, raising ItemStarting and Idle along the way. Three locks guard the shared
 * state: pending also guards the suspend, close and shutdown flags and dispatchCount, running
 * guards the in-flight map, and workers guards the thread list. Where locks nest they are taken
 * pending before running, and workers before pending; Suspend and Shutdown also cancel, pause or
 * run leftover requests on the caller's thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;

internal sealed partial class WorkerPool {
    /// <summary>
    /// Guarded by the pending lock and set for the length of one Shutdown, so a concurrent second
    /// call returns at once and Dispatch pauses and executes new requests on the spot instead of
    /// queuing them.
    /// </summary>
    private bool isShuttingDown;
    /// <summary>
    /// Raised on the worker thread just before a dequeued request runs, inside Execute, so
    /// completion and the gate drain still follow if a handler throws.
    /// </summary>
    public ContentChangedHandler ItemStarting;
    /// <summary>
    /// Raised by Dispatch once a request is queued or cancelled, and by DispatchOrNotify for
    /// deferred requests; it fires before the request has run, not after.
    /// </summary>
    public ContentChangedHandler ItemFinished;
    public EventHandler Idle;

    /// <summary>
    /// FIFO of requests accepted by Dispatch and not yet taken by a worker; its monitor is also the
    /// lock for isSuspended, isClosed, isShuttingDown and dispatchCount.
    /// </summary>
    private readonly Queue<BaseRequest> pending = new Queue<BaseRequest>();
    private bool isSuspended;
    private bool isClosed;

    /// <summary>
    /// Number of Dispatch calls past the run gate that have not finished; IsIdle counts them as
    /// busy, so a request between acceptance and its notification keeps the pool from looking idle.
    /// </summary>
    private int dispatchCount;

    /// <summary>
    /// Requests currently executing, keyed by InstanceId; a second request with the same id
    /// overwrites the entry, and removal by id drops whichever request holds it.
    /// </summary>
    private readonly Dictionary<int, BaseRequest> running = new Dictionary<int, BaseRequest>();

    private int maxWorkers;

    private readonly List<Thread> workers = new List<Thread>();

    /// <summary>
    /// True while suspended or closed, the two states in which workers stop dequeuing;
    /// isShuttingDown is not part of it.
    /// </summary>
    public bool IsClosing {
        get {
            var queue = pending;
            bool lockTaken = false;
            try {
                Monitor.Enter(queue, ref lockTaken);
                return isSuspended || isClosed;
            } finally {
                if (lockTaken)
                    Monitor.Exit(queue);
            }
        }
    }

    public long PendingCount {
        get {
            var queue = pending;
            bool lockTaken = false;
            try {
                Monitor.Enter(queue, ref lockTaken);
                return pending.Count;
            } finally {
                if (lockTaken) Monitor.Exit(queue);
            }
        }
    }

    public long RunningCount {
        get {
            var runningItems = running;
            bool lockTaken = false;
            try {
                Monitor.Enter(runningItems, ref lockTaken);
                return running.Count;
            } finally {
                if (lockTaken) Monitor.Exit(runningItems);
            }
        }
    }

    /// <summary>
    /// Copies the values under the lock so the caller can enumerate the array while workers keep
    /// adding and removing entries.
    /// </summary>
    public BaseRequest[] GetRunningItems() {
        var runningItems = running;
        bool lockTaken = false;
        try {
            Monitor.Enter(runningItems, ref lockTaken);
            return running.Values.ToArray();
        } finally {
            if (lockTaken) Monitor.Exit(runningItems);
        }
    }

    /// <summary>
    /// Takes pending then running, the same order as every other path that nests them, so the three
    /// counts form one snapshot. Example: a request still inside Dispatch with an empty queue and
    /// map gives false through dispatchCount.
    /// </summary>
    public bool IsIdle {
        get {
            var queue = pending;
            bool queueTaken = false;
            try {
                Monitor.Enter(queue, ref queueTaken);
                var runningItems = running;
                bool runningTaken = false;
                try {
                    Monitor.Enter(runningItems, ref runningTaken);
                    return pending.Count == 0 && running.Count == 0 && dispatchCount == 0;
                } finally {
                    if (runningTaken)
                        Monitor.Exit(runningItems);
                }
            } finally {
                if (queueTaken)
                    Monitor.Exit(queue);
            }
        }
    }

    public bool IsBusy {
        get => !IsIdle;
    }

    /// <summary>
    /// Raising the value starts the missing threads at once; lowering it starts nothing and lets
    /// each surplus worker remove itself at the top of its next loop until the count fits.
    /// </summary>
    public int MaxWorkers {
        get => maxWorkers;
        set {
            maxWorkers = value;
            EnsureWorkers();
        }
    }

    /// <summary>
    /// No threads start here; the first Dispatch, Resume with queued work, or MaxWorkers assignment
    /// starts them.
    /// </summary>
    public WorkerPool(int workerCount = 1) {
        maxWorkers = workerCount;
    }

    /// <summary>
    /// Tops the thread list up to maxWorkers: with a target of 4 and one live worker it starts
    /// three; with a full list or a zero or negative target it does nothing.
    /// </summary>
    private void EnsureWorkers() {
        int index;
        Thread worker;
        List<Thread> workerList = workers;
        bool lockTaken = false;
        try {
            Monitor.Enter(workerList, ref lockTaken);
            if (workers.Count >= maxWorkers)
                return;
            int toStart = maxWorkers - workers.Count;
            for (index = 0;
                 index < toStart;
                 ++index) {
                worker = new Thread(WorkerLoop) {
                                        IsBackground = true
                                    };
                // The thread starts before it is listed, but its loop must take this same lock
                // before its first check, so it sees the list only after every new thread has been
                // added.
                worker.Start();
                workers.Add(worker);
            }
        } finally {
            if (lockTaken)
                Monitor.Exit(workerList);
        }
    }

    /// <summary>
    /// Polls with a one-millisecond pause per pass: first decides under the workers lock whether
    /// this thread should exit, then takes at most one item under the queue lock, runs it outside
    /// all locks and clears it from running.
    /// </summary>
    private void WorkerLoop() {
        // Updated only after an item has run, so idle time counts from the last finished item, not
        // from the last empty poll.
        DateTime lastActive = DateTime.Now;
        while (true) {
            BaseRequest item = null;
            Thread.Sleep(1);
            List<Thread> workerList = workers;
            bool workersTaken = false;
            try {
                Monitor.Enter(workerList, ref workersTaken);
                // Shrink path for a lowered MaxWorkers; each removal happens under the lock, so
                // exactly the surplus number of threads leave.
                if (workers.Count > maxWorkers) {
                    workers.Remove(Thread.CurrentThread);
                    break;
                }

                TimeSpan idleTime = DateTime.Now - lastActive;
                // A worker with nothing done for over a minute leaves when the queue is empty or
                // the pool is suspended or closed; IsClosing and PendingCount take the pending
                // lock while workers is held, fixing the workers-before-pending order.
                if (idleTime.TotalMinutes > 1d && (IsClosing || PendingCount == 0)) {
                    workers.Remove(Thread.CurrentThread);
                    break;
                }
            } finally {
                if (workersTaken)
                    Monitor.Exit(workerList);
            }

            Queue<BaseRequest> queue = pending;
            bool queueTaken = false;
            try {
                Monitor.Enter(queue, ref queueTaken);
                // continue leaves through the finally, which releases the lock before the next
                // pass.
                if (isSuspended || isClosed || pending.Count <= 0) continue;
                item = pending.Dequeue();
                if (item == null) continue;
                // The item enters running while the queue lock is still held, so IsIdle never sees
                // it in neither collection.
                Dictionary<int, BaseRequest> runningItems = running;
                var runningTaken = false;
                try {
                    Monitor.Enter(runningItems, ref runningTaken);
                    running[item.InstanceId] = item;
                } finally {
                    if (runningTaken)
                        Monitor.Exit(runningItems);
                }
            } finally {
                if (queueTaken)
                    Monitor.Exit(queue);
            }

            try {
                Execute(item, () => ItemStarting?.Invoke(this, new ValueEventArgs(item)));
            } catch (ThreadAbortException) {
                throw;
            } catch (Exception ex) {
                Logger.LogWarning(string.Format(ResourceStrings.GetString(188794), ex, item.InstanceId));
            } finally {
                // Runs whether the item succeeded or threw, so running never keeps a finished
                // item.
                Dictionary<int, BaseRequest> runningItems = running;
                var runningTaken = false;
                try {
                    Monitor.Enter(runningItems, ref runningTaken);
                    running.Remove(item.InstanceId);
                } finally {
                    if (runningTaken)
                        Monitor.Exit(runningItems);
                }
            }

            // Checked after every item without dispatchCount; several workers finishing together
            // can each raise Idle.
            if (PendingCount == 0 && RunningCount == 0)
                Idle?.Invoke(this, EventArgs.Empty);
            lastActive = DateTime.Now;
        }
    }

    /// <summary>
    /// Runs a request synchronously on the caller's thread, bypassing the queue; returns false
    /// without running it when the run gate refuses to begin, otherwise the result of
    /// ExecuteRequest.
    /// </summary>
    public static bool TryExecute(BaseRequest request) {
        if (!request.runGate.TryBegin(request.Release)) return false;

        return Execute(request);
    }

    /// <summary>
    /// Shared run path for workers, TryExecute and ExecuteAndRelease. The nested finally blocks run
    /// Complete even if beforeRun or the request throws, and Drain even if Complete throws;
    /// exceptions still reach the caller.
    /// </summary>
    private static bool Execute(BaseRequest request, Action beforeRun = null) {
        try {
            if (beforeRun != null)
                beforeRun();
            return ExecuteRequest(request);
        } finally {
            try {
                request.Complete();
            } finally {
                request.runGate.Drain();
            }
        }
    }

    /// <summary>
    /// Splits an errorDetail such as "Code : text" at its first colon: if the trimmed prefix "Code"
    /// passes IsKnownScheme it becomes statusText and the detail becomes "text". No colon, a
    /// leading colon or an unknown prefix leaves both fields as they were.
    /// </summary>
    private static void ExtractStatusFromDetail(BaseRequest request) {
        if (string.IsNullOrEmpty(request.errorDetail))
            return;
        int separator = request.errorDetail.IndexOf(':');
        if (separator <= 0) return;
        string status = request.errorDetail.Substring(0, separator).Trim();
        if (!IsKnownScheme(status)) return;
        request.statusText = status;
        request.errorDetail = request.errorDetail.Substring(separator + 1).TrimStart(Array.Empty<char>());
    }

    /// <summary>
    /// Lets the request record the WebException first, then adjusts its detail text, may turn off
    /// cookie persistence, and picks the log level from statusText and the attempt count.
    /// </summary>
    private static void HandleWebError(BaseRequest request, WebException error) {
        request.HandleWebException(error);
        if (ResourceStrings.GetString(190451) == request.statusText)
            request.errorDetail = request.errorDetail.Replace(ResourceStrings.GetString(190235), ResourceStrings.GetString(190247));
        if (ResourceStrings.GetString(190300) == request.statusText) {
            // A disabled request that persisted cookies has the flag cleared and the method
            // returns without logging.
            if (request.isDisabled && request.persistCookies) {
                request.persistCookies = false;
                return;
            }
        }

        // IsReservedScheme returns true only for codes outside its list, so this warning path
        // takes such a status on the attempt where attempts equals maxAttempts exactly; every
        // other case logs at info level.
        if (IsReservedScheme(request.statusText) && request.attempts == request.maxAttempts) {
            Logger.LogWarning(string.Format(ResourceStrings.GetString(190287), request.ErrorSummary, request.InstanceId));
            request.LogWarning(request.statusText);
            return;
        }

        Logger.LogInfo(string.Format(ResourceStrings.GetString(190287), request.ErrorSummary, request.InstanceId));
    }

    /// <summary>
    /// Matches code against one resource string chosen by its length and, for lengths 9, 12 and 18,
    /// one character, so at most one comparison is made. A string is reachable only through its
    /// branch, so changing one must keep its length and checked character. Null and unlisted
    /// lengths give false.
    /// </summary>
    public static bool IsKnownScheme(string code) {
        if (code == null) return false;
        switch (code.Length) {
            case 9:
                switch (code[0]) {
                    case 'F':
                        return code == ResourceStrings.GetString(190166);
                    case 'N':
                        return code == ResourceStrings.GetString(190200);
                }

                return false;
            case 12:
                switch (code[0]) {
                    case 'A':
                        return code == ResourceStrings.GetString(190185);
                    case 'N':
                        return code == ResourceStrings.GetString(189980);
                }

                return false;
            case 18:
                // For 18-character codes the eighth character, not the first, picks the branch.
                switch (code[7]) {
                    case 'A':
                        return code == ResourceStrings.GetString(184479);
                    case 'B':
                        return code == ResourceStrings.GetString(184489);
                    case 'O':
                        return code == ResourceStrings.GetString(184460);
                }

                return false;
            case 21:
                return code == ResourceStrings.GetString(190685);
            case 20:
                return code == ResourceStrings.GetString(184518);
            case 13:
                return code == ResourceStrings.GetString(184561);
            case 11:
                return code == ResourceStrings.GetString(184337);
            case 8:
                return code == ResourceStrings.GetString(185826);
            case 17:
                return code == ResourceStrings.GetString(185833);
            case 19:
                return code == ResourceStrings.GetString(181049);
            case 29:
                return code == ResourceStrings.GetString(182800);
            case 14:
                return code == ResourceStrings.GetString(182834);
            default:
                return false;
        }
    }

    /// <summary>
    /// Returns false when code equals any of the fourteen resource strings and true when it matches
    /// none: each nested if continues only on a mismatch, and the last line returns true unless the
    /// final string matches.
    /// </summary>
    public static bool IsReservedScheme(string code) {
        if (ResourceStrings.GetString(182703) != code)
            if (ResourceStrings.GetString(182727) != code)
                if (ResourceStrings.GetString(182734) != code)
                    if (ResourceStrings.GetString(182772) != code)
                        if (ResourceStrings.GetString(182759) != code)
                            if (ResourceStrings.GetString(182762) != code)
                                if (ResourceStrings.GetString(182556) != code)
                                    if (ResourceStrings.GetString(182575) != code)
                                        if (ResourceStrings.GetString(182647) != code)
                                            if (ResourceStrings.GetString(182636) != code)
                                                if (ResourceStrings.GetString(182415) != code)
                                                    if (ResourceStrings.GetString(182432) != code)
                                                        if (ResourceStrings.GetString(182475) != code)
                                                            return ResourceStrings.GetString(182294) != code;
        return false;
    }

    /// <summary>
    /// Stops workers from dequeuing but keeps the queue; Dispatch does not read isClosed, so
    /// requests still queue while closed and start after Resume.
    /// </summary>
    public void Close() {
        Queue<BaseRequest> queue = pending;
        bool lockTaken = false;
        try {
            Monitor.Enter(queue, ref lockTaken);
            isClosed = true;
        } finally {
            if (lockTaken) {
                Monitor.Exit(queue);
            }
        }
    }

    /// <summary>
    /// Sets the suspended flag so workers stop dequeuing and later Dispatch calls cancel their
    /// requests, cancels each queued or running request reporting IsInitial or IsNew, then hands
    /// queued requests that report IsWaiting or IsPaused to StartPending.
    /// </summary>
    public void Suspend() {
        Dictionary<int, BaseRequest> runningItems;
        bool runningTaken;
        BaseRequest[] items;
        Queue<BaseRequest> queue = pending;
        var queueTaken = false;
        try {
            Monitor.Enter(queue, ref queueTaken);
            isSuspended = true;
            runningItems = running;
            runningTaken = false;
            try {
                Monitor.Enter(runningItems, ref runningTaken);
                // The snapshot is taken under both locks, pending first; the cancels run after
                // both are released.
                items = pending.Concat(running.Values).ToArray();
            } finally {
                if (runningTaken)
                    Monitor.Exit(runningItems);
            }
        } finally {
            if (queueTaken)
                Monitor.Exit(queue);
        }

        BaseRequest[] toCancel = items;
        for (var index = 0; index < toCancel.Length; ++index) {
            var item = toCancel[index];
            if (item.IsInitial || item.IsNew) item.Cancel();
        }

        StartPending();
    }

    /// <summary>
    /// Clears both suspend and close; workers that exited while idle are restarted only if
    /// something is queued.
    /// </summary>
    public void Resume() {
        Queue<BaseRequest> queue = pending;
        bool lockTaken = false;
        try {
            Monitor.Enter(queue, ref lockTaken);
            isSuspended = false;
            isClosed = false;
        } finally {
            if (lockTaken)
                Monitor.Exit(queue);
        }

        if (PendingCount > 0L)
            EnsureWorkers();
    }

    /// <summary>
    /// Empties the queue and finishes each queued request on this thread by pausing and executing
    /// it, then pauses every running request, then joins each worker for up to 100 ms and aborts
    /// those still alive. The finally resets the flag so a later call can run again.
    /// </summary>
    public void Shutdown() {
        BaseRequest[] snapshot;
        Queue<BaseRequest> queue = pending;
        bool lockTaken = false;
        try {
            Monitor.Enter(queue, ref lockTaken);
            if (isShuttingDown)
                return;
            isShuttingDown = true;
            snapshot = pending.ToArray();
            pending.Clear();
        } finally {
            if (lockTaken)
                Monitor.Exit(queue);
        }

        try {
            BaseRequest[] items = snapshot;
            for (int index = 0; index < items.Length; ++index) {
                BaseRequest item = items[index];
                try {
                    // Pause failures are logged, and the finally still executes the request and
                    // removes it from running.
                    item.Pause();
                } catch (Exception ex) {
                    Logger.LogWarning(string.Format(ResourceStrings.GetString(184276), ex, item.InstanceId));
                } finally {
                    ExecuteAndRelease(item);
                }
            }

            Dictionary<int, BaseRequest> runningItems = running;
            lockTaken = false;
            try {
                Monitor.Enter(runningItems, ref lockTaken);
                // Taken after the queued items are done, so it holds what workers had in flight;
                // Pause is called outside the lock.
                snapshot = running.Values.ToArray();
            } finally {
                if (lockTaken)
                    Monitor.Exit(runningItems);
            }

            items = snapshot;
            for (int index = 0; index < items.Length; ++index) {
                BaseRequest runningItem = items[index];
                try {
                    runningItem.Pause();
                } catch (Exception ex) {
                    Logger.LogWarning(string.Format(ResourceStrings.GetString(184276), ex, runningItem.InstanceId));
                }
            }

            List<Thread> workerList = workers;
            lockTaken = false;
            try {
                Monitor.Enter(workerList, ref lockTaken);
                try {
                    // While this lock is held a worker reaching the top of its loop waits for it,
                    // so the 100 ms Join decides which threads are aborted; a ThreadAbortException
                    // from this statement is caught.
                    CommonExtensions.ForEach(workers.Where(thread => !thread.Join(100)), thread => thread.Abort());
                } catch (ThreadAbortException) {
                }

                workers.Clear();
                return;
            } finally {
                if (lockTaken)
                    Monitor.Exit(workerList);
            }
        } finally {
            queue = pending;
            lockTaken = false;
            try {
                Monitor.Enter(queue, ref lockTaken);
                isShuttingDown = false;
            } finally {
                if (lockTaken)
                    Monitor.Exit(queue);
            }
        }
    }

    /// <summary>
    /// Returns at once; Shutdown runs on a new background thread, so the caller does not wait for
    /// it.
    /// </summary>
    public void ShutdownAsync() => new Thread(Shutdown) {
                                         IsBackground = true
                                     }.Start();

    /// <summary>
    /// IsIdle releases its locks before Shutdown starts, so work dispatched in between is handled
    /// by Shutdown as queued or running work.
    /// </summary>
    public void ShutdownIfIdle() {
        if (IsIdle)
            Shutdown();
    }

    /// <summary>
    /// Decides under the queue lock, from one snapshot of the flags, what happens to a request that
    /// passes its run gate: queued normally, recorded in running while suspended, or kept out of
    /// both while shutting down. The steps after the lock follow that same snapshot.
    /// </summary>
    public void Dispatch(BaseRequest request) {
        bool closing = false;
        bool suspended = false;
        Queue<BaseRequest> queue = pending;
        bool queueTaken = false;
        try {
            Monitor.Enter(queue, ref queueTaken);
            // The callback handed to TryBegin releases the request, sets state to 0 and attaches
            // this pool; a refusal returns before dispatchCount is raised, so the block that
            // lowers it is never reached.
            if (!request.runGate.TryBegin(() => {
                    request.Release();
                    request.state = 0;
                    request.dispatcher = this;
                }))
                return;
            closing = isShuttingDown;
            suspended = isSuspended;
            ++dispatchCount;
            if (!closing && !suspended) {
                pending.Enqueue(request);
            } else if (!closing) {
                bool runningTaken = false;
                Dictionary<int, BaseRequest> runningItems = running;
                try {
                    Monitor.Enter(runningItems, ref runningTaken);
                    running[request.InstanceId] = request;
                } finally {
                    if (runningTaken)
                        Monitor.Exit(runningItems);
                }
            }
        } finally {
            if (queueTaken)
                Monitor.Exit(queue);
        }

        try {
            // Shutting down: the request is paused and run here. Suspended: it is cancelled,
            // reported and run here, which also removes the running entry added above. Otherwise
            // only ItemFinished fires and a worker runs it later.
            if (closing) {
                request.Pause();
                ExecuteAndRelease(request);
            } else if (suspended) {
                try {
                    request.Cancel();
                    ItemFinished?.Invoke(this, new ValueEventArgs(request));
                } finally {
                    ExecuteAndRelease(request);
                }
            } else
                ItemFinished?.Invoke(this, new ValueEventArgs(request));
        } finally {
            queue = pending;
            var lockTaken = false;
            try {
                Monitor.Enter(queue, ref lockTaken);
                // Lowered in a finally so a throwing handler or request cannot leave IsIdle false
                // for good.
                dispatchCount -= 1;
            } finally {
                if (lockTaken)
                    Monitor.Exit(queue);
            }

            if (!closing && !suspended)
                EnsureWorkers();
        }
    }

    /// <summary>
    /// Each request goes through DispatchOrNotify with the same immediate flag, in array order.
    /// </summary>
    public void DispatchRange(BaseRequest[] requests, bool immediate = true) => CommonExtensions.ForEach(requests, item => DispatchOrNotify(item, immediate));

    public void DispatchWithCallback(BaseRequest request, EventHandler callback) {
        // Set before dispatching because a worker may take the request as soon as it is queued.
        request.Completed = callback;
        Dispatch(request);
    }

    public void DispatchRangeWithCallback(BaseRequest[] requests, EventHandler callback) => CommonExtensions.ForEach(requests, item => DispatchWithCallback(item, callback));

    /// <summary>
    /// With immediate false the request is only attached to this pool, given state 2 and reported
    /// through ItemFinished; it is not queued and no worker runs it.
    /// </summary>
    public void DispatchOrNotify(BaseRequest request, bool immediate) {
        if (immediate) {
            Dispatch(request);
            return;
        }

        request.dispatcher = this;
        request.state = 2;
        ItemFinished?.Invoke(this, new ValueEventArgs(request));
    }

    /// <summary>
    /// Rotates the queue exactly once: each of the count items is dequeued, waiting or paused ones
    /// move to running, and the rest are enqueued again in their old order. Example: [A waiting, B,
    /// C paused] leaves [B] and runs A then C on the caller's thread, outside the locks.
    /// </summary>
    public void StartPending() {
        List<BaseRequest> toStart = new List<BaseRequest>();
        Queue<BaseRequest> queue = pending;
        bool queueTaken = false;
        int count;
        int index;
        BaseRequest item;
        Dictionary<int, BaseRequest> runningItems;
        try {
            Monitor.Enter(queue, ref queueTaken);
            count = pending.Count;
            index = 0;
            while (index < count) {
                item = pending.Dequeue();
                if (item.IsWaiting || item.IsPaused) {
                    toStart.Add(item);
                    runningItems = running;
                    var runningTaken = false;
                    try {
                        Monitor.Enter(runningItems, ref runningTaken);
                        running[item.InstanceId] = item;
                    } finally {
                        if (runningTaken)
                            Monitor.Exit(runningItems);
                    }
                } else
                    pending.Enqueue(item);

                ++index;
            }
        } finally {
            if (queueTaken)
                Monitor.Exit(queue);
        }

        // ExecuteAndRelease logs failures and clears each running entry, so one failing item does
        // not stop the rest.
        foreach (BaseRequest startItem in toStart) ExecuteAndRelease(startItem);
    }

    /// <summary>
    /// Runs a request outside the worker loop, logs and swallows any exception, and always removes
    /// its InstanceId from running, whether or not an entry was there.
    /// </summary>
    private void ExecuteAndRelease(BaseRequest request) {
        try {
            Execute(request);
            return;
        } catch (Exception ex) {
            Logger.LogWarning(string.Format(ResourceStrings.GetString(184030), ex, request.InstanceId));
            return;
        } finally {
            Dictionary<int, BaseRequest> runningItems = running;
            var lockTaken = false;
            try {
                Monitor.Enter(runningItems, ref lockTaken);
                running.Remove(request.InstanceId);
            } finally {
                if (lockTaken)
                    Monitor.Exit(runningItems);
            }
        }
    }
}
