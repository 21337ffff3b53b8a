// TimedTaskBase: a transfer-pipeline task that waits a given time (DelayedStatusTask) instead of sending a request.
internal abstract class TimedTaskBase : StatusTaskBase
{
    /// <summary>What is waited for.</summary>
    public string Label = string.Empty;

    /// <summary>Why it is waited for.</summary>
    public string Detail = string.Empty;

    /// <summary>How long to wait.</summary>
    public int Milliseconds;

    /// <summary>The account the task waits for.</summary>
    public ConfigItem3 Owner
    {
        get { return session; }
        set { session = value; }
    }

    protected TimedTaskBase()
    {
        requiresSession = false;
    }

    /// <summary>Ends the wait: reports the status line as the result.</summary>
    public override void Do()
    {
        if (IsStopped)
            return;
        CompleteStatus(InitStatus());
    }
}
