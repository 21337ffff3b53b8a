sealed class SearchRequest : ServiceRequest
{
    private readonly string location;

    public string Query
    {
        get
        {
            return query;
        }
        private set
        {
            query = value;
        }
    }

    protected override string BuildName()
    {
        return ResourceStrings.GetString(145663) + this.Query + ResourceStrings.GetString(145443) + location;
    }

    private string query = string.Empty;

    public SearchRequest(string name, string region) : base(ResourceStrings.GetString(145451))
    {
        this.Query = name;

        this.location = (string.IsNullOrEmpty(region) ? ResourceStrings.GetString(145509) : region);
    }

    public override void Execute()
    {
        if (this.IsReady)
            return;

        LogDisplay();

        this.SetHeader(ResourceStrings.GetString(147336), this.Query);
        this.SetHeader(ResourceStrings.GetString(147341), this.location);

        SingleItemResult response = SingleItemResult.Parse(FetchWithKey(null, null));

        this.LogAndSetInfo(string.Format(ResourceStrings.GetString(145505), response.Item));
    }
}
