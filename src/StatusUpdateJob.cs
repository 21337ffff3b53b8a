internal sealed class StatusUpdateJob : BaseRequest
{
    private readonly int status = 3;

    protected override string BuildName()
    {
        return string.Concat(ResourceStrings.GetString(145703), Identifier, ResourceStrings.GetString(145650), StatusLookup3.Instance[this.status], ResourceStrings.GetString(145437));
    }

    public StatusUpdateJob(string identifier, int status)
    {
        Identifier = identifier;
        this.status = status;
        this.ResetHeader(ResourceStrings.GetString(145461));
    }

    public override void Execute()
    {
        if (IsReady)
            return;
        this.LogDisplay();
        this.FetchPut(new StatusResponse(this.status).BuildQueryString(), null);
        IntRegistry.Instance.Store(this.session, Identifier, this.status);
        this.LogAndSetInfo(string.Concat(ResourceStrings.GetString(145488), Identifier, ResourceStrings.GetString(145507), StatusLookup3.Instance[this.status], ResourceStrings.GetString(147343)));
    }
}
