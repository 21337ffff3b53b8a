// SettingsTask: writes the versioning state of a bucket (PUT ?versioning) and updates AcnStore.
internal sealed class SettingsTask : BaseRequest
{
    private readonly ProcessState state;

    public SettingsTask(string identifier, ProcessState state)
    {
        this.Identifier = identifier;
        this.state = state;
        this.ResetHeader(ResourceStrings.GetString(186016));
    }

    protected override string BuildName()
    {
        return "Setting versioning of " + this.Identifier + " to " + this.state;
    }

    public override void Execute()
    {
        if (this.IsReady)
        {
            return;
        }
        this.LogDisplay();
        this.FetchPut(this.state.ToXml(), null);
        AcnStore.Instance.Store(this.session, this.Identifier, this.state);
        this.LogAndSetInfo("Versioning of " + this.Identifier + " set to " + this.state);
    }
}
