// ProcessTask: base of the tasks in cylelin-ui/lib: a request on one path and name that reports its steps.
internal abstract class ProcessTask : BaseRequest
{
    /// <summary>The path (bucket) the task works in.</summary>
    public string Path { get; set; } = string.Empty;

    /// <summary>The name (key) the task works on.</summary>
    public string Name { get; set; } = string.Empty;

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
    protected bool IsSkipped
    {
        get { return IsReady; }
    }

    /// <summary>The task was stopped.</summary>
    protected bool Cancelled
    {
        get { return IsTerminal; }
    }

    /// <summary>Logs that the task starts.</summary>
    protected void Report()
    {
        LogDisplay();
    }

    /// <summary>Removes a parameter of the request.</summary>
    protected void Report(string name)
    {
        RemoveHeader(name);
    }

    /// <summary>Sets a parameter of the request.</summary>
    protected void Report(string name, string value)
    {
        SetHeader(name, value);
    }

    /// <summary>Sends the request and returns the answer's text.</summary>
    protected string Execute(int? timeout, string prefix)
    {
        return FetchWithKey(timeout, prefix);
    }

    /// <summary>Logs the task's result and shows it as its status.</summary>
    protected void ReportResult(string message)
    {
        LogAndSetInfo(message);
    }
}
