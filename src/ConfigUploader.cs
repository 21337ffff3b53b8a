/// <summary>
/// Uploads the Criteria stored by the constructor. Unless IsReady is set, Execute sends its Render
/// output through FetchPut, then records an info message ending with Identifier.
/// </summary>
internal sealed class ConfigUploader : BaseRequest
{
    private readonly Criteria _config;

    protected override string BuildName()
    {
        return ResourceStrings.GetString(136237) + Identifier;
    }

    public ConfigUploader(string name, Criteria config)
    {
        Identifier = name;
        _config = config;
        ResetHeader(ResourceStrings.GetString(138048));
    }

    public override void Execute()
    {
        if (IsReady)
            return;

        LogDisplay();
        FetchPut(_config.Render(), null);
        LogAndSetInfo(ResourceStrings.GetString(137887) + Identifier);
    }
}
