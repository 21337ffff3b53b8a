using System.Net;

internal sealed class ContentFetcher : BaseRequest
{
    /// <summary>
    /// Format Log Name
    /// </summary>
    protected override string BuildName()
    {
        return ResourceStrings.GetString(147666) + Identifier;
    }

    public string Body = string.Empty;

    public ContentFetcher(string identifier)
    {
        Identifier = identifier;
        this.ResetHeader(ResourceStrings.GetString(147696));
    }

    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        this.LogDisplay();
        try
        {
            this.Body = this.FetchWithKey(null, null);
        }
        catch (WebException error)
        {
            this.HandleWebException(error);
            // Only a WebException whose status text matches this one resource string is swallowed.
            // Body then stays empty and length 0 is logged. Any other status is rethrown.
            if (ResourceStrings.GetString(147683) != this.statusText)
            {
                throw;
            }
        }
        this.LogAndSetInfo(string.Format(ResourceStrings.GetString(149437), Identifier, this.Body.Length));
    }
}
