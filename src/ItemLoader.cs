/*
 * Fetches the rule set for Identifier and loads it into Items with RuleSet.Load. A WebException is
 * rethrown unless statusText matches one resource string. The info message reports a count from
 * Items.Groups.
 */
using System.Net;

internal sealed class ItemLoader : BaseRequest
{
    /// <summary>
    /// Items starts as a RuleSet over an empty Section array, so it is never null when a tolerated
    /// error skips the load.
    /// </summary>
    public RuleSet Items { get; private set; } = new RuleSet(new Section[0]);

    protected override string BuildName()
    {
        return ResourceStrings.GetString(152797) + Identifier;
    }

    public ItemLoader(string name)
    {
        Identifier = name;
        ResetHeader(ResourceStrings.GetString(152606));
    }

    public override void Execute()
    {
        if (IsReady)
            return;

        LogDisplay();
        try
        {
            Items = RuleSet.Load(FetchWithKey(null, null));
        }
        catch (WebException ex)
        {
            HandleWebException(ex);
            if (ResourceStrings.GetString(152586) != statusText)
                throw;
        }
        LogAndSetInfo(string.Format(ResourceStrings.GetString(152670), Items.Groups.Length, Identifier));
    }
}
