/// <summary>
/// Fetches the mode for Identifier, parses it into Mode with ModeSetting.Parse, and logs a message
/// that inserts Mode's name from ModeLookup2. Unlike the other loaders, it does not catch
/// WebException, so a fetch failure propagates out of Execute. Until Execute runs, Mode is a
/// default ModeSetting.
/// </summary>
internal sealed class ModeLoader : BaseRequest
{
    public ModeSetting Mode { get; private set; } = new ModeSetting();

    protected override string BuildName()
    {
        return ResourceStrings.GetString(141179) + Identifier;
    }

    public ModeLoader(string name)
    {
        Identifier = name;
        ResetHeader(ResourceStrings.GetString(142851));
    }

    public override void Execute()
    {
        if (IsReady)
            return;

        LogDisplay();
        Mode = ModeSetting.Parse(FetchWithKey(null, null));
        LogAndSetInfo(string.Concat(
            ResourceStrings.GetString(135983),
            Identifier,
            ResourceStrings.GetString(136038),
            ModeLookup2.Instance[Mode.Value],
            ResourceStrings.GetString(135814)));
    }
}
