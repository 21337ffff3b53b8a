using System;

internal sealed class ResourceProbe : BaseRequest {
  private readonly BinaryValue entry;

  public bool IsReadable;

  public HttpResponseData Result;

  protected override string BuildName() => ResourceStrings.GetString(151350) + Host;

  public ResourceProbe(string identifier, string host, BinaryValue entry = null) {
    Identifier = identifier;

    Host = host;

    this.entry = entry;
  }

  public override void Execute() {
    if (IsReady) return;

    var fetch = new RetryingFetch(Identifier, new Cookie(Host), entry) {
      session = session
    };

    if (!WorkerPool.TryExecute(fetch)) {
      if (ResourceStrings.GetString(151173) != fetch.statusText) throw new Exception(fetch.ErrorSummary ?? "");
    }

    Result = fetch.Response;

    IsReadable = fetch.totalBytes >= 0;

    LogAndSetInfo($"{ResourceStrings.GetString(151178)}{Host}{ResourceStrings.GetString(151220)}" + (IsReadable ? ResourceStrings.GetString(151203) : ResourceStrings.GetString(151218)));
  }
}
