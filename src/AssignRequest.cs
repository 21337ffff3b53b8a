sealed class AssignRequest : ServiceRequest
{
    private readonly string bucketName;
    readonly string entryName;

    protected override string BuildName()
    {
        return ResourceStrings.GetString(142141) + this.entryName + ResourceStrings.GetString(136265) + this.bucketName;
    }

    public AssignRequest(string bucketName, string blobName) : base(ResourceStrings.GetString(136318))
    {
        this.bucketName = bucketName;
        this.entryName = blobName;
    }

    public override void Execute()
    {
        if (this.IsReady)
            return;

        LogDisplay();

        SetHeader(ResourceStrings.GetString(138190), this.bucketName);
        SetHeader(ResourceStrings.GetString(138133), this.entryName);

        FetchWithKey(null, null);

        this.LogAndSetInfo(ResourceStrings.GetString(138163) + this.entryName + ResourceStrings.GetString(138201) + this.bucketName);
    }
}
