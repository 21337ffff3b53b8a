internal sealed class PackageTransferJob : TransferJob {
  private ConditionBase package;

  protected override string BuildName() => ResourceStrings.GetString(150526) + Identifier + ResourceStrings.GetString(150505) + Host;

  public ConditionBase Package {
    get => package;
    private set => package = value;
  }

  public PackageTransferJob(string sourcePath, Cookie location, ConditionBase package) : base(sourcePath, location, sourcePath, location.Name) => Package = package;

  public override void Execute() {
    if (IsReady) return;

    base.Execute();

    LogAndSetInfo($"{ResourceStrings.GetString(150295)}{Identifier}{ResourceStrings.GetString(150327)}{Host}");
  }

  protected override void ExecuteCore() {
    ((ThrottledTransfer)this).WriteHeader();

    switch (Package.KindIndex) {
      case 0: ReportNoDocuments(); return;
      case 1: ReportImage(Package as TextCondition); return;
      case 2: ReportArchive(Package as BinaryValue); return;
      case 3: return;
    }

    LogError(string.Format(ResourceStrings.GetString(150325), Package.KindIndex));
  }
}
