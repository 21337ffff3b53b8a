internal sealed class PlainTransferJob : TransferJob {
  protected override string BuildName() => ResourceStrings.GetString(136518) + SourcePath2 + ResourceStrings.GetString(136523) + Location.Name + ResourceStrings.GetString(136521) + Identifier + ResourceStrings.GetString(136523) + Host;

  public PlainTransferJob(string sourcePath, Cookie location, string identifier, string host) : base(sourcePath, location, identifier, host) { }

  public override void Execute() {
    if (IsReady) return;

    base.Execute();

    LogAndSetInfo($"{ResourceStrings.GetString(136544)}{SourcePath2}{ResourceStrings.GetString(138293)}{Location.Name}{ResourceStrings.GetString(138285)}{Identifier}{ResourceStrings.GetString(138293)}{Host}");
  }

  protected override void ExecuteCore() {
    if (!LazyResult.Cookies.IsRestored) return;

    AddFormValue(ResourceStrings.GetString(131491), ChannelKindCatalog.Current[Category.Default]);
  }
}
