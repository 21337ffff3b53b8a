/// <summary>
/// Loads a profile for one spec. The constructor stores the spec and adds its Server as a form
/// value. Execute returns at once when already ready; otherwise it logs progress, fetches with 5000
/// and the Instance, and parses the reply into Config.
/// </summary>
internal sealed class ConnectionTask : ConnectionTaskBase
{
    internal ProfileConfig Config = null;

    protected override string BuildName()
    {
        return ResourceStrings.GetString(101102) + this.Spec.Database + ResourceStrings.GetString(100976);
    }

    public ConnectionTask(ConnectionSpec spec)
    {
        this.Spec = spec;
        this.AddFormValue(ResourceStrings.GetString(100990),
            this.Spec.Server);
    }

    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }

        this.LogDisplay();
        this.LogAndSetInfo(ResourceStrings.GetString(100971) + this.Spec.Database + ResourceStrings.GetString(160657));
        this.Config = ProfileConfig.FromXml(this.FetchWithKey(new int?(5000),
            this.Spec.Instance));
    }
}
