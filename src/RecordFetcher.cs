internal sealed class RecordFetcher : BaseRequest
{
    public RecordSettings Record;

    /// <summary>
    /// Format Log Name
    /// </summary>
    protected override string BuildName()
    {
        return ResourceStrings.GetString(148443) + Identifier;
    }

    public RecordFetcher(string identifier)
    {
        Identifier = identifier;
        this.ResetHeader(ResourceStrings.GetString(148233));
    }

    /// <summary>
    /// Action Execute
    /// </summary>
    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        this.LogDisplay();
        // Record is null until Execute runs. The log line reads Prefix only when the parsed record
        // is enabled.
        this.Record = RecordSettings.Parse(this.FetchWithKey(null, null));
        this.LogAndSetInfo(ResourceStrings.GetString(148313) + Identifier + ResourceStrings.GetString(148113)
            + (this.Record.IsEnabled
                ? ResourceStrings.GetString(148100) + this.Record.Prefix + ResourceStrings.GetString(148106)
                : ResourceStrings.GetString(148125)));
    }
}
