internal sealed class SettingLoader : BaseRequest
{
    private string value;

    public string Value
    {
        get { return this.value; }
        private set { this.value = value; }
    }

    public string Resolved
    {
        // Reads Value, which is null until Execute has run.
        get { return this.session.Encode(this.Value); }
    }

    /// <summary>
    /// Format Log Name
    /// </summary>
    protected override string BuildName()
    {
        return ResourceStrings.GetString(156929) + Identifier;
    }

    /// <summary>
    /// Create new Instance
    /// </summary>
    public SettingLoader(string identifier)
    {
        Identifier = identifier;
        this.ResetHeader(ResourceStrings.GetString(156987));
    }

    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        this.LogDisplay();
        // A value already stored for this session and identifier is used without a request.
        // Otherwise the inner text of the fetched XML is used.
        this.Value = StringStore.Instance.Contains(this.session, Identifier)
            ? StringStore.Instance.GetOrAdd(this.session, Identifier)
            : XmlLoader.CreateXmlDocument(this.FetchWithKey(null, null)).InnerText;
        // An empty value, whether fetched or stored, falls back to the session default.
        if (string.IsNullOrEmpty(this.Value))
        {
            this.Value = this.session.Settings.DefaultValue;
        }
        // Stored after defaulting but before the substitution below, so the store keeps the
        // unsubstituted value.
        if (!StringStore.Instance.Contains(this.session, Identifier))
        {
            StringStore.Instance.Store(this.session, Identifier, this.Value);
        }
        if (ResourceStrings.GetString(157011) == this.Value)
        {
            this.Value = ResourceStrings.GetString(156916);
        }
        this.LogAndSetInfo(ResourceStrings.GetString(156922) + Identifier + ResourceStrings.GetString(156678) + this.Value + ResourceStrings.GetString(152184));
    }
}
