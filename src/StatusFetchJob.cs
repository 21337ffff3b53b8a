using System.Net;

internal sealed class StatusFetchJob : BaseRequest
{
    public int Status = 3;

    protected override string BuildName()
    {
        return ResourceStrings.GetString(156300) + Identifier;
    }

    public StatusFetchJob(string identifier)
    {
        Identifier = identifier;
        this.ResetHeader(ResourceStrings.GetString(151013));
    }

    public override void Execute()
    {
        if (IsReady)
            return;
        this.LogDisplay();
        try
        {
            this.Status = StatusResponse.ParseResponse(this.FetchWithKey(null, null)).Code;
        }
        catch (WebException ex)
        {
            this.HandleWebException(ex);
            if (ResourceStrings.GetString(150698) != this.statusText)
                throw;
        }
        IntRegistry.Instance.Store(this.session, Identifier, this.Status);
        this.LogAndSetInfo(string.Concat(ResourceStrings.GetString(146041), Identifier, ResourceStrings.GetString(145805), StatusLookup3.Instance[this.Status], ResourceStrings.GetString(145802)));
    }
}
