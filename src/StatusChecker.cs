using System.Net;

internal sealed class StatusChecker : BaseRequest, IVersionedItem
{
    /// <summary>
    /// Format Log Name
    /// </summary>
    protected override string BuildName()
    {
        return ResourceStrings.GetString(158700) + Identifier;
    }

    public string VersionId
    {
        get { return ResourceStrings.GetString(158525); }
    }

    public bool IsVersioned
    {
        get
        {
            // Versioned only when the fetched status was ready and the registry state for this
            // session and identifier is not default.
            return this.status.IsReady && !StateRegistry.Instance.GetOrAdd(this.session, Identifier).IsDefault;
        }
    }

    /// <summary>
    /// Starts with IsReady false, so a tolerated fetch failure on the first run reports not ready.
    /// </summary>
    private StatusResult status = new StatusResult();

    /// <summary>
    /// Create new Instance
    /// </summary>
    public StatusChecker(string identifier)
    {
        Identifier = identifier;
        this.ResetHeader(ResourceStrings.GetString(153904));
    }

    /// <summary>
    /// Execution Action
    /// </summary>
    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        this.LogDisplay();
        try
        {
            this.status = StatusResult.Parse(this.FetchWithKey(null, null));
        }
        catch (WebException error)
        {
            this.HandleWebException(error);
            // Only this one status text is swallowed. status then keeps its previous value and the
            // check is logged as usual.
            if (ResourceStrings.GetString(153945) != this.statusText)
            {
                throw;
            }
        }
        this.LogAndSetInfo(string.Concat(ResourceStrings.GetString(153964), Identifier, ResourceStrings.GetString(153810), string.Format(ResourceStrings.GetString(153808), this.status.IsReady)));
    }

    private class StatusResult
    {
        public bool IsReady;

        internal static StatusResult Parse(string text)
        {
            // bool.Parse accepts only true or false (case-insensitive, surrounding whitespace
            // allowed) and throws on anything else.
            return new StatusResult
            {
                IsReady = bool.Parse(XmlLoader.CreateXmlDocument(text).Root[ResourceStrings.GetString(153792)].InnerText)
            };
        }
    }
}
