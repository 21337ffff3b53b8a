/// <summary>
/// Deletes the resource named by Identifier. Execute returns at once when IsReady holds; otherwise
/// it logs its display, calls SendDelete with null, then records an info message ending in
/// Identifier.
/// </summary>
internal sealed class CacheClearer : BaseRequest
{
    protected override string BuildName()
    {
        return ResourceStrings.GetString(137901) + Identifier;
    }

    public CacheClearer(string name)
    {
        Identifier = name;
        ResetHeader(ResourceStrings.GetString(137758));
    }

    public override void Execute()
    {
        if (IsReady)
            return;

        LogDisplay();
        SendDelete(null);
        LogAndSetInfo(ResourceStrings.GetString(137741) + Identifier);
    }
}
