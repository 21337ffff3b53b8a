using System.Net;

internal sealed class FeatureFetchJob : BaseRequest
{
    public FeatureFlags Features = new FeatureFlags();

    protected override string BuildName()
    {
        return ResourceStrings.GetString(139348) + Identifier;
    }

    public FeatureFetchJob(string identifier)
    {
        Identifier = identifier;
        this.ResetHeader(ResourceStrings.GetString(139370));
    }

    public override void Execute()
    {
        if (IsReady)
            return;
        this.LogDisplay();
        try
        {
            this.Features = FeatureFlags.FromText(this.FetchWithKey(null, null));
        }
        catch (WebException ex)
        {
            this.HandleWebException(ex);
            if (ResourceStrings.GetString(141208) != this.statusText)
                throw;
        }
        StateRegistry.Instance.Store(this.session, Identifier, this.Features);
        this.LogAndSetInfo(string.Concat(ResourceStrings.GetString(141009), Identifier));
    }
}
