using System;
using System.Linq;

internal sealed class VerifiedTransferJob : TransferJob {
  protected override string BuildName() => ResourceStrings.GetString(146229) + SourcePath2 + ResourceStrings.GetString(146241) + Location.Name + ResourceStrings.GetString(146255) + Identifier + ResourceStrings.GetString(146241) + Host;

  public VerifiedTransferJob(string sourcePath, Cookie location, string identifier, string host) : base(sourcePath, location, identifier, host) { }

  public override void Execute() {
    base.Execute();

    if (IsTerminal) return;

    Verify();

    LogAndSetInfo($"{ResourceStrings.GetString(146250)}{SourcePath2}{ResourceStrings.GetString(146064)}{Location.Name}{ResourceStrings.GetString(146062)}{Identifier}{ResourceStrings.GetString(146064)}{Host}");
  }

  protected override void ExecuteCore() { }

  private void Verify() {
    var item = FilteredItems.FirstOrDefault();
    var probe = new ResourceProbe(Identifier, Host, item) {
      session = session
    };

    probe.Execute();

    if (!probe.IsReadable) throw new Exception(ResourceStrings.GetString(146087));

    new ItemTask(SourcePath2, Location) { session = session }.Execute();
  }
}
