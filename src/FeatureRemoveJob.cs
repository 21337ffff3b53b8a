internal sealed class FeatureRemoveJob : BaseRequest
{
    protected override string BuildName()
    {
        return ResourceStrings.GetString(142518) + Identifier;
    }

    public FeatureRemoveJob(string identifier)
    {
        Identifier = identifier;
        this.ResetHeader(ResourceStrings.GetString(142575));
    }

    public override void Execute()
    {
        if (IsReady)
            return;
        this.LogDisplay();
        this.SendDelete(null);
        StateRegistry.Instance.Evict(this.session, Identifier);
        this.LogAndSetInfo(string.Concat(ResourceStrings.GetString(142365), Identifier));
    }
}
