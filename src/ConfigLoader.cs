/*
 * Fetches the configuration for Identifier and parses it into Config with Criteria.Parse. A
 * WebException goes to HandleWebException and is rethrown unless statusText equals one resource
 * string. In that case Config keeps its previous value, which is null unless it was assigned, and
 * the info message is still recorded.
 */
using System.Net;

internal sealed class ConfigLoader : BaseRequest
{
    public Criteria Config;

    protected override string BuildName()
    {
        return ResourceStrings.GetString(136330) + Identifier;
    }

    public ConfigLoader(string name)
    {
        Identifier = name;
        ResetHeader(ResourceStrings.GetString(136433));
    }

    public override void Execute()
    {
        if (IsReady)
            return;

        LogDisplay();
        try
        {
            Config = Criteria.Parse(FetchWithKey(null, null));
        }
        catch (WebException ex)
        {
            HandleWebException(ex);
            if (ResourceStrings.GetString(136441) != statusText)
                throw;
        }
        LogAndSetInfo(ResourceStrings.GetString(136222) + Identifier);
    }
}
