internal sealed class ValidityChecker : BaseRequest
{
    private bool isValid;

    /// <summary>
    /// Format Log Name
    /// </summary>
    protected override string BuildName()
    {
        return ResourceStrings.GetString(152029) + Identifier + ResourceStrings.GetString(153105);
    }

    /// <summary>
    /// Create new Instance
    /// </summary>
    public ValidityChecker(string identifier)
    {
        Identifier = identifier;
    }

    public bool IsValid
    {
        get { return this.isValid; }
        private set { this.isValid = value; }
    }

    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        this.LogDisplay();
        // Probes with a single page of one item. IsValid is whatever TryExecute returns for that
        // walk.
        PageWalker walker = new PageWalker(Identifier) { PageSize = 1, MaxPages = 1, session = this.session };
        this.IsValid = WorkerPool.TryExecute(walker);
        // The walker's status text and error detail are copied so callers can see why the probe
        // failed.
        this.statusText = walker.statusText;
        this.errorDetail = walker.errorDetail;
        this.LogAndSetInfo(string.Concat(ResourceStrings.GetString(153103), Identifier, ResourceStrings.GetString(148377), this.IsValid ? ResourceStrings.GetString(148434) : ResourceStrings.GetString(148385)));
    }
}
