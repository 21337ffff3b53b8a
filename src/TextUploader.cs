/// <summary>
/// Uploads the string given at construction unchanged. Unless IsReady is set, Execute passes it to
/// FetchPut and records an info message ending with Identifier.
/// </summary>
internal sealed class TextUploader : BaseRequest
{
    private readonly string _text;

    protected override string BuildName()
    {
        return ResourceStrings.GetString(143772) + Identifier;
    }

    public TextUploader(string name, string text)
    {
        Identifier = name;
        _text = text;
        ResetHeader(ResourceStrings.GetString(143714));
    }

    public override void Execute()
    {
        if (IsReady)
            return;

        LogDisplay();
        FetchPut(_text, null);
        LogAndSetInfo(ResourceStrings.GetString(143576) + Identifier);
    }
}
