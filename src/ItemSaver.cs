internal sealed class ItemSaver : BaseRequest
{
    private readonly string keyName;
    private readonly ViewOptions options;

    /// <summary>
    /// Format Log Name
    /// </summary>
    protected override string BuildName()
    {
        return ResourceStrings.GetString(153314) + Identifier + ResourceStrings.GetString(153143) + this.keyName;
    }

    public ItemSaver(string identifier, string key, ViewOptions options = null)
    {
        Identifier = identifier;
        this.keyName = key;
        // Null options fall back to defaults so later flag reads never dereference null.
        this.options = options ?? new ViewOptions();
    }

    /// <summary>
    /// Execute action
    /// </summary>
    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        this.LogDisplay();
        // The key is stored before the request, so the store holds it even if the put throws.
        StringStore.Instance.Store(this.session, Identifier, this.keyName);
        if (this.options.Data.IsEnabled)
        {
            this.AddFormValue(ResourceStrings.GetString(153128), ResourceStrings.GetString(153201));
        }
        if (!this.options.ShowHeader)
        {
            this.AddFormValue(ResourceStrings.GetString(153192), StatusLookup3.Instance[2]);
        }
        // The key is sent as a wrapped body only when the session says it needs wrapping.
        // Otherwise the put carries no body.
        if (this.session.RequiresWrapping(this.keyName))
        {
            this.FetchPut(MarkupFormatter.Wrap(this.keyName), null);
        }
        else
        {
            this.FetchPut(null, null);
        }
        this.LogAndSetInfo(string.Concat(ResourceStrings.GetString(153011), Identifier, ResourceStrings.GetString(153087), this.keyName));
        // Follow-up jobs run only after the put succeeds. TryExecute's return value is ignored
        // here.
        if (!this.options.ShowFooter)
        {
            WorkerPool.TryExecute(new FeatureRemoveJob(Identifier));
        }
        if (this.options.Data.IsEnabled && this.options.Data.IsLimited)
        {
            WorkerPool.TryExecute(new ApplyThrottleTask(Identifier, this.options.Data));
        }
    }
}
