internal sealed class ConfigLoadTask : BaseRequest
{
    private readonly ItemSet _items;

    protected override string BuildName()
    {
        return ResourceStrings.GetString(188978) + Identifier + ResourceStrings.GetString(188975) + Host;
    }

    public ConfigLoadTask(string identifier, Cookie cookie, ItemSet items)
    {
        Identifier = identifier;
        if (cookie != null)
        {
            Host = cookie.Name;
            Token = cookie.Value;
        }
        _items = items;
        ResetHeader(ResourceStrings.GetString(188973));
    }

    public override void Execute()
    {
        if (IsReady)
            return;

        LogDisplay();

        FetchPut(_items.ToBracketedString(), null);
        LogAndSetInfo(string.Concat(ResourceStrings.GetString(189013), Identifier, ResourceStrings.GetString(189046), Host));
    }
}
