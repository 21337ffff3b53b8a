// SubmitJob: aborts a multipart upload (DELETE ?uploadId=...), so that the parts of a stopped transfer do not stay in the bucket.
internal sealed class SubmitJob : BaseRequest
{
    private readonly string uploadId;

    protected override string BuildName() => "Aborting the multipart upload of " + this.Identifier + "/" + this.Host;

    public SubmitJob(string identifier, string host, string uploadId)
    {
        this.Identifier = identifier;
        this.Host = host;
        this.uploadId = uploadId;
    }

    public override void Execute()
    {
        if (this.IsReady || string.IsNullOrEmpty(this.uploadId))
        {
            return;
        }
        this.LogDisplay();
        this.SetHeader("uploadId", this.uploadId);
        this.SendDelete();
        this.LogAndSetInfo("Aborted the multipart upload of " + this.Identifier + "/" + this.Host);
    }
}
