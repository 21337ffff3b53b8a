/// <summary>
/// Deletes the item named by Identifier. Execute does nothing once IsReady is set; otherwise it
/// logs, calls SendDelete with null and records an info message ending with Identifier.
/// </summary>
internal sealed class ItemDeleter : BaseRequest
{
    protected override string BuildName()
    {
        return ResourceStrings.GetString(144871) + Identifier;
    }

    public ItemDeleter(string name)
    {
        Identifier = name;
        ResetHeader(ResourceStrings.GetString(144646));
    }

    public override void Execute()
    {
        if (IsReady)
            return;

        LogDisplay();
        SendDelete(null);
        LogAndSetInfo(ResourceStrings.GetString(144649) + Identifier);
    }
}
