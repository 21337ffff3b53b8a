// StatusTask: reads the versioning state of a bucket (GET ?versioning) and caches it in AcnStore.
internal sealed class StatusTask : BaseRequest
{
    public ProcessState Status { get; private set; } = new ProcessState();

    public StatusTask(string identifier)
    {
        this.Identifier = identifier;
        this.ResetHeader(ResourceStrings.GetString(186016));
    }

    protected override string BuildName()
    {
        return "Loading versioning of " + this.Identifier;
    }

    public override void Execute()
    {
        if (this.IsReady)
        {
            return;
        }
        this.LogDisplay();
        this.Status = ProcessState.Parse(this.FetchWithKey(null, null));
        AcnStore.Instance.Store(this.session, this.Identifier, this.Status);
        this.LogAndSetInfo("Versioning of " + this.Identifier + " is " + this.Status);
    }
}
