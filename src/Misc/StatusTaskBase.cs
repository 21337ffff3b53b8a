// StatusTaskBase: base of the transfer-pipeline tasks (transferpipeline/CyleLin): a request on one folder and object that reports its steps.
internal abstract class StatusTaskBase : BaseRequest
{
    /// <summary>The folder (bucket) the task works in.</summary>
    public string Folder { get; set; } = string.Empty;

    /// <summary>The object (key) the task works on.</summary>
    public string Obj { get; set; } = string.Empty;

    /// <summary>The task's status line, shown while it runs.</summary>
    protected abstract string InitStatus();

    /// <summary>Runs the task.</summary>
    public abstract void Do();

    protected override string BuildName()
    {
        return InitStatus();
    }

    public override void Execute()
    {
        Do();
    }

    /// <summary>The task has nothing to do: no usable session, or it was stopped.</summary>
    protected bool IsCanceled
    {
        get { return IsReady; }
    }

    /// <summary>The task was stopped.</summary>
    protected bool IsStopped
    {
        get { return IsTerminal; }
    }

    /// <summary>Logs that the task starts.</summary>
    protected void AdvanceStatus()
    {
        LogDisplay();
    }

    /// <summary>Sets a parameter of the request.</summary>
    protected void Status(string name, string value)
    {
        SetHeader(name, value);
    }

    /// <summary>Removes a parameter of the request.</summary>
    protected void StatusMessage(string name)
    {
        RemoveHeader(name);
    }

    /// <summary>Sends the request and returns the answer's text.</summary>
    protected string SendRequest(int? timeout, string prefix)
    {
        return FetchWithKey(timeout, prefix);
    }

    /// <summary>Logs the task's result and shows it as its status.</summary>
    protected void CompleteStatus(string message)
    {
        LogAndSetInfo(message);
    }
}
