internal sealed class ChangeApplier : BaseRequest
{
    /// <summary>
    /// Format Log Name
    /// </summary>
    protected override string BuildName()
    {
        return ResourceStrings.GetString(156797) + Identifier;
    }

    /// <summary>
    /// Create new Instance
    /// </summary>
    public ChangeApplier(string identifier)
    {
        Identifier = identifier;
        this.ResetHeader(ResourceStrings.GetString(158609));
    }

    /// <summary>
    /// Sends a delete with no body and logs the identifier afterwards. Returns without sending
    /// anything when IsReady is already set.
    /// </summary>
    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        this.LogDisplay();
        this.SendDelete(null);
        this.LogAndSetInfo(string.Concat(ResourceStrings.GetString(158660), Identifier));
    }
}
