/// <summary>
/// Uploads the RuleSet given to the constructor. Unless IsReady is set, Execute sends
/// items.ToText() through FetchPut and records an info message ending with Identifier. The public
/// items field can be replaced before Execute runs.
/// </summary>
internal sealed class ItemUploader : BaseRequest
{
    public RuleSet items;

    protected override string BuildName()
    {
        return ResourceStrings.GetString(152684) + Identifier;
    }

    public ItemUploader(string name, RuleSet ruleSet)
    {
        Identifier = name;
        items = ruleSet;
        ResetHeader(ResourceStrings.GetString(154510));
    }

    public override void Execute()
    {
        if (IsReady)
            return;

        LogDisplay();
        FetchPut(items.ToText(), null);
        LogAndSetInfo(ResourceStrings.GetString(154568) + Identifier);
    }
}
