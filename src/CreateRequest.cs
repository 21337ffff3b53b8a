sealed class CreateRequest : ServiceRequest
{
    private readonly string bucketName;
    private readonly string accessKeyId;
    private readonly string code;

    protected override string BuildName()
    {
        return ResourceStrings.GetString(146473) + this.bucketName + ResourceStrings.GetString(146528) + this.accessKeyId +
               ResourceStrings.GetString(140179) + this.code;
    }

    public CreateRequest(string bucket_name, string access_key_id, string mfa_code) : base(ResourceStrings.GetString(140167))
    {
        this.bucketName = bucket_name;
        this.accessKeyId = access_key_id;
        this.code = mfa_code;
    }

    public override void Execute()
    {
        if (this.IsReady)
            return;

        LogDisplay();

        this.SetHeader(ResourceStrings.GetString(140250), this.bucketName);

        if (!string.IsNullOrEmpty(this.accessKeyId))
            this.SetHeader(ResourceStrings.GetString(140287), this.accessKeyId);

        if (!string.IsNullOrEmpty(this.code))
            this.SetHeader(ResourceStrings.GetString(140083), this.code);

        ItemResult response = ItemResult.Parse(this.FetchWithKey(null, null));

        this.LogAndSetInfo(string.Format(ResourceStrings.GetString(140091), response.Item));
    }
}
