internal sealed class NotifyTask : BaseRequest
{
    protected override string BuildName()
    {
        return ResourceStrings.GetString(189044) + Identifier + ResourceStrings.GetString(189025) + Host;
    }

    public override void Execute()
    {
        if (IsReady)
            return;

        LogDisplay();

        FetchPut(null);
        LogAndSetInfo(string.Concat(ResourceStrings.GetString(189039), Identifier, ResourceStrings.GetString(188800), Host));
    }
}
