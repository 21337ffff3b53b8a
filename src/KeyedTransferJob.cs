internal sealed class KeyedTransferJob : TransferJob {
  private string target;

  protected override string BuildName() => $"{ResourceStrings.GetString(150354)}{Target}{ResourceStrings.GetString(150336)}{Identifier}{ResourceStrings.GetString(146354)}{Host}";

  public string Target {
    get => target;
    private set => target = value;
  }

  public KeyedTransferJob(string sourcePath, Cookie location, Category kind) : base(sourcePath, location, sourcePath, location.Name) => Target = ChannelKindCatalog.ToSerialized(kind);

  public override void Execute() {
    if (IsReady) return;

    base.Execute();

    LogAndSetInfo($"{ResourceStrings.GetString(146343)}{Target}{ResourceStrings.GetString(146393)}{Identifier}{ResourceStrings.GetString(146427)}{Host}");
  }

  protected override void ExecuteCore() => AddFormValue(ResourceStrings.GetString(146201), Target);
}
