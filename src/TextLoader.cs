/*
 * Fetches raw text for Identifier into Text without parsing. A WebException goes through
 * HandleWebException and is rethrown unless statusText equals one resource string. In that case
 * Text keeps its earlier value and the info message is still recorded.
 */
using System.Net;

internal sealed class TextLoader : BaseRequest
{
    public string Text;

    protected override string BuildName()
    {
        return ResourceStrings.GetString(144109) + Identifier;
    }

    public TextLoader(string name)
    {
        Identifier = name;
        ResetHeader(ResourceStrings.GetString(143913));
    }

    public override void Execute()
    {
        if (IsReady)
            return;

        LogDisplay();
        try
        {
            Text = FetchWithKey(null, null);
        }
        catch (WebException ex)
        {
            HandleWebException(ex);
            if (ResourceStrings.GetString(143956) != statusText)
                throw;
        }
        LogAndSetInfo(ResourceStrings.GetString(143946) + Identifier);
    }
}
