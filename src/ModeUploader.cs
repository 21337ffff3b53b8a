/// <summary>
/// Uploads a ModeSetting for Identifier. Unless IsReady is set, Execute sends its ToLabel text
/// through FetchPut. Both BuildName and the info message look up the mode's name in ModeLookup2 and
/// place it between resource strings after Identifier.
/// </summary>
internal sealed class ModeUploader : BaseRequest
{
    private readonly ModeSetting _mode;

    protected override string BuildName()
    {
        return string.Concat(
            ResourceStrings.GetString(135733),
            Identifier,
            ResourceStrings.GetString(135753),
            ModeLookup2.Instance[_mode.Value],
            ResourceStrings.GetString(135798));
    }

    public ModeUploader(string name, ModeSetting mode)
    {
        Identifier = name;
        _mode = mode;
        ResetHeader(ResourceStrings.GetString(135790));
    }

    public override void Execute()
    {
        if (IsReady)
            return;

        LogDisplay();
        FetchPut(_mode.ToLabel(), null);
        LogAndSetInfo(string.Concat(
            ResourceStrings.GetString(135558),
            Identifier,
            ResourceStrings.GetString(135646),
            ModeLookup2.Instance[_mode.Value],
            ResourceStrings.GetString(135643)));
    }
}
