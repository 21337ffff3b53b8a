internal sealed class ItemInitializer : BaseRequest
{
    /// <summary>
    /// Format Log Name
    /// </summary>
    protected override string BuildName()
    {
        return ResourceStrings.GetString(148104) + Identifier;
    }

    public ItemInitializer(string identifier)
    {
        Identifier = identifier;
        this.ResetHeader(ResourceStrings.GetString(148171));
    }

    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        this.LogDisplay();
        // Puts a RecordSettings built from false and two nulls as the initial state for the
        // identifier.
        this.FetchPut(new RecordSettings(false, null, null).ToXml(), null);
        this.LogAndSetInfo(ResourceStrings.GetString(148211) + Identifier);
    }
}
