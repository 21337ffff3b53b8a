internal sealed class FeatureUpdateJob : BaseRequest
{
    private readonly FeatureFlags features;

    protected override string BuildName()
    {
        return ResourceStrings.GetString(140687) + Identifier;
    }

    public FeatureUpdateJob(string identifier, FeatureFlags features)
    {
        Identifier = identifier;
        this.features = features;
        this.ResetHeader(ResourceStrings.GetString(140737));
    }

    public override void Execute()
    {
        if (IsReady)
            return;
        this.LogDisplay();
        this.FetchPut(this.features.Describe(), null);
        StateRegistry.Instance.Store(this.session, Identifier, this.features);
        this.LogAndSetInfo(ResourceStrings.GetString(142655) + Identifier);
    }
}
