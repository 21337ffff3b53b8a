internal sealed class StatusRemoveJob : BaseRequest
{
    protected override string BuildName()
    {
        return ResourceStrings.GetString(147374) + Identifier;
    }

    public StatusRemoveJob(string identifier)
    {
        Identifier = identifier;
        this.ResetHeader(ResourceStrings.GetString(147291));
    }

    public override void Execute()
    {
        if (IsReady)
            return;
        this.LogDisplay();
        this.SendDelete(null);
        IntRegistry.Instance.Evict(this.session, Identifier);
        this.LogAndSetInfo(string.Concat(ResourceStrings.GetString(147320), Identifier));
    }
}
