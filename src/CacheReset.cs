/// <summary>
/// Follows the same delete flow as CacheClearer and differs only in its resource strings. It is
/// skipped when IsReady holds; otherwise it logs, calls SendDelete with null and records an info
/// message ending with Identifier.
/// </summary>
internal sealed class CacheReset : BaseRequest
{
    protected override string BuildName()
    {
        return ResourceStrings.GetString(152816) + Identifier;
    }

    public CacheReset(string name)
    {
        Identifier = name;
        ResetHeader(ResourceStrings.GetString(152580));
    }

    public override void Execute()
    {
        if (IsReady)
            return;

        LogDisplay();
        SendDelete(null);
        LogAndSetInfo(ResourceStrings.GetString(150944) + Identifier);
    }
}
