using System.Linq;

internal sealed class ManifestTransferJob : TransferJob {
  private readonly RequestHeader[] headers;

  private bool skipEntries;

  public bool SkipEntries {
    get => skipEntries;
    private set => skipEntries = value;
  }

  protected override string BuildName() => ResourceStrings.GetString(131531) + Identifier + ResourceStrings.GetString(131360) + Host;

  public ManifestTransferJob(string sourcePath, Cookie location, RequestHeader[] headers, bool skipEntries) : base(sourcePath, location, sourcePath, location.Name) {
    this.headers = headers;

    SkipEntries = skipEntries;
  }

  public override void Execute() {
    if (IsReady) return;

    base.Execute();

    LogAndSetInfo($"{ResourceStrings.GetString(131374)}{Identifier}{ResourceStrings.GetString(131447)}{Host}");
  }

  protected override void ProcessEntries() {
    if (SkipEntries) base.ProcessEntries();
  }

  protected override void ExecuteCore() => CommonExtensions.ForEach(headers, AddHeader);

  public string Release() => $"{ResourceStrings.GetString(131445)}" + string.Join(null, headers.Select(header => header.ToXml())) + ResourceStrings.GetString(131216);

  public static RequestHeader[] ParseManifest(string text) => XmlLoader.CreateXmlDocument(text).Nodes.Select(node => RequestHeader.FromXml(node)).ToArray();

  private void AddHeader(RequestHeader header) {
    if (string.IsNullOrEmpty(header.Value)) RemoveFormValue(header.Name);
    else AddFormEntry(header);
  }
}
