internal sealed class PayloadUploader : BaseRequest
{
    private readonly string payload;

    protected override string BuildName()
    {
        // Payload must not be null: its Length is read for the log name and again after the put.
        return string.Format(ResourceStrings.GetString(149491), Identifier, this.payload.Length);
    }

    public PayloadUploader(string identifier, string payload)
    {
        Identifier = identifier;
        this.payload = payload;
        this.ResetHeader(ResourceStrings.GetString(149248));
    }

    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        this.LogDisplay();
        this.FetchPut(this.payload, null);
        this.LogAndSetInfo(string.Format(ResourceStrings.GetString(149257), Identifier, this.payload.Length));
    }
}
