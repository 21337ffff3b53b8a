/// <summary>
/// A command step that, unless it is already ready, fills MachineName with the text from
/// ReportBuilder.GetFullReport and then logs a resource message.
/// </summary>
internal sealed class MachineInfoStep : CommandBase
{
    private string machineName;

    public string MachineName
    {
      get => this.machineName;
      private set => this.machineName = value;
    }

    protected override string BuildName() => ResourceStrings.GetString(162381);

    public override void Execute()
    {
      if (this.IsReady)
        return;
      this.LogDisplay();
      this.MachineName = ReportBuilder.GetFullReport();
      this.LogAndSetInfo(ResourceStrings.GetString(162198));
    }
}
