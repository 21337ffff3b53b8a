/*
 * Forms base for a dialog that runs requests on a lazily created worker pool and mirrors their
 * progress in a status label. Pool callbacks can arrive off the UI thread, so each handler
 * re-posts itself with BeginInvoke before touching controls. A request dispatched through
 * BindResult ends in ApplyResult, which closes the dialog with OK on success or shows the error in
 * the label. Subclasses plug into SetBusy, OnStart and OnStop.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

// ReSharper disable once CheckNamespace
internal partial class StatusDialog : MainForm6
{
    public string Caption { get; private set; } = string.Empty;
    /// <summary>
    /// Passed to the WorkerPool constructor. A change only takes effect if it is made before
    /// EventBindings is first read.
    /// </summary>
    protected int EventKind = 1;
    /// <summary>
    /// When false, OnIdle returns early, so SetBusy(false) is never called for that idle
    /// notification.
    /// </summary>
    protected bool IsActive = true;

    public StatusDialog(Size a, string b) : base(a)
    {
        Caption = b;
    }



    private WorkerPool workerPool;
    /// <summary>
    /// Creates the pool and wires its callbacks on first access, then returns the same instance on
    /// every later access.
    /// </summary>
    protected WorkerPool EventBindings
    {
        get
        {
            if (workerPool == null)
            {
                workerPool = new WorkerPool(EventKind);
                workerPool.ItemStarting = OnItemStarting;
                workerPool.Idle = OnIdle;
            }
            return workerPool;
        }
    }



    /// <summary>
    /// Subscribes to the starting item's Completed event, so OnItemCompleted later receives that
    /// item as its sender.
    /// </summary>
    private void OnItemStarting(object a, ValueEventArgs b)
    {
        if (InvokeRequired)
        {
            BeginInvoke((Action)(() => OnItemStarting(a, b)));
            return;
        }
        b.Value.Completed += OnItemCompleted;
        StatusLabel.Text = b.Value.DisplayName;
        SetBusy(true);
    }

    private void OnItemCompleted(object a, EventArgs b)
    {
        if (InvokeRequired)
        {
            BeginInvoke((Action)(() => OnItemCompleted(a, b)));
            return;
        }
        StatusLabel.Text = (a as BaseRequest).DisplayName;
    }

    private void OnIdle(object a, EventArgs b)
    {
        // This check runs before marshalling, so an inactive dialog does not queue any UI work.
        if (!IsActive)
        {
            return;
        }
        if (InvokeRequired)
        {
            BeginInvoke((Action)(() => OnIdle(a, b)));
            return;
        }
        SetBusy(false);
    }



    protected void BindResult(BaseRequest a)
    {
        EventBindings.DispatchWithCallback(a, OnResultReady);
    }

    protected void OnResultReady(object a, EventArgs b)
    {
        if (InvokeRequired)
        {
            BeginInvoke((Action)(() => OnResultReady(a, b)));
            return;
        }
        ApplyResult(a as BaseRequest);
    }

    /// <summary>
    /// The argument must be a non-null BaseRequest, because IsSucceeded is read without a null
    /// check.
    /// </summary>
    protected void ApplyResult(BaseRequest a)
    {
        if (a.IsSucceeded)
        {
            CloseWithResult(DialogResult.OK);
        }
        else
        {
            ErrorReporter.ShowErrorWithStatus(a, StatusLabel);
        }
    }



    protected virtual void OnStart()
    {
    }

    protected virtual void OnStop()
    {
    }



    protected virtual void SetBusy(bool a)
    {
    }
}
