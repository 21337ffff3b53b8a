using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

internal abstract class TransferJob : RemoteDocumentBase {
  protected abstract void ExecuteCore();

  public string SourcePath2 {
    get => sourcePathValue;
    private set => sourcePathValue = value;
  }

  public Cookie Location {
    get => locationValue;
    private set => locationValue = value;
  }

  private bool UseMultipart {
    get {
      if (totalBytes <= AppSettings.Instance.MaxCacheBytes.LongValue) return false;

      if (!session.isReadOnly) return false;

      if (totalBytes > 5368709120L) return true;

      if (session is StandardRateSchedule) return AppSettings.Instance.UseCompression.Enabled;

      return session.isReadOnly;
    }
  }

  protected HttpResponseData LazyResult {
    get {
      lock (syncRoot) {
        if (response == null) {
          var fetch = new RetryingFetch(SourcePath2, Location, null) {
            session = session
          };

          fetch.Execute();

          response = fetch.Response;
        }

        return response;
      }
    }
  }

  public TransferJob(string sourcePath, Cookie location, string identifier, string host) {
    SourcePath2 = sourcePath;

    Location = location;

    totalBytes = location.Size;

    Identifier = identifier;

    Host = host;

    AddFormValue(ResourceStrings.GetString(143414), ResourceStrings.GetString(143432));
  }

  public override void Execute() {
    if (IsReady) return;

    LogDisplay();

    if (!CanResolve) {
      Pause();

      LogInfo($"{ResourceStrings.GetString(143483)}{Identifier}{ResourceStrings.GetString(143470)}{Host}{ResourceStrings.GetString(143468)}");

      return;
    }

    isDisabled = true;

    LoadCookiesAlt();

    ProcessEntries();

    RemoveHeader(Location.Name);

    ExecuteCore();

    if (UseMultipart) Reset();
    else Release();
  }

  protected virtual void ProcessEntries() => CommonExtensions.ForEach(LazyResult.Headers, ApplyHeader);

  protected override void LoadCookies() {
    if (!IsOffline || resumeState != null) return;

    var loader = new DetailsLoader(SourcePath2, Location) {
      session = session
    };

    if (WorkerPool.TryExecute(loader)) resumeState = loader.Result;
  }

  protected override bool IsOffline => !HasFormValue(ResourceStrings.GetString(145289));

  public void Release() {
    var url = $"{UrlHelper.UrlEncode(ResourceStrings.GetString(145341) + SourcePath2 + ResourceStrings.GetString(145341) + Location.Name)}{Location.ValueHeader}";

    AddFormValue(ResourceStrings.GetString(145339), url);

    FetchPut(null, -1);
  }

  public void Reset() {
    var chunkSize = DownloadLauncher.e(totalBytes);
    var count = totalBytes / chunkSize;

    if (totalBytes % chunkSize > 0) ++count;

    var segments = new List<SyncJob>();
    var done = new AutoResetEvent(false);
    var succeeded = false;
    var parts = GetSegments();

    for (var index = 1; index <= count; ++index) {
      var offset = (index - 1) * chunkSize;
      var length = index == count ? totalBytes - offset : chunkSize;

      Connection?.Retain();

      var segment = new SyncJob(SourcePath2, Location, offset, offset + length - 1L, index, count, Identifier, Host, FormData, parts) {
        resumeState = resumeState,
        session = session,
        Connection = Connection
      };

      segment.Updated = (sender, args) => Session.Marker = (sender as SyncJob).Session.Marker;

      segment.Completed3 = (sender, args) => {
        done.Set();
        succeeded = true;
      };

      segment.Completed += (sender, args) => {
        if (!(sender as BaseRequest).IsSucceeded) done.Set();
      };

      segments.Add(segment);
    }

    var plan = new SegmentPlan(segments.ToArray(), totalBytes) {
      Marker = Session.Marker
    };

    segments.ForEach(segment => segment.Session = plan);

    segments.ForEach(segment => HookRegistry.HookOne.Dispatch(segment));

    done.WaitOne();

    if (!succeeded) throw new Exception(ResourceStrings.GetString(145396));
  }

  public ProfileRecord2[] GetSegments() {
    var loader = new ChunkDownloader(SourcePath2, Location) {
      session = session
    };

    return WorkerPool.TryExecute(loader) ? loader.Entries : new ProfileRecord2[] { };
  }

  protected StorageEntry[] Entries => RuleStore.FindRules(3, SourcePath2, Location.Name).ToArray();

  protected BinaryValue[] FilteredItems => Entries.Where(entry => entry is BinaryValue).Select(entry => entry as BinaryValue).ToArray();

  protected override void ReportIssues() {
    switch (LazyResult.CacheState) {
      case 0:
        ReportNoDocuments();

        break;
      case 1:
        Fetch();

        break;
      case 2:
        CacheContent();

        break;
    }

    if (Candidates.Any()) base.ReportIssues();
  }

  protected void Fetch() {
    ((ThrottledTransfer)this).WriteHeader();

    var source = StringStore.Instance.GetOrAdd(session, SourcePath2);
    var target = StringStore.Instance.GetOrAdd(session, Identifier);

    if (source == target) {
      AddFormValue(ResourceStrings.GetString(144732), ResourceStrings.GetString(144767));

      AddFormValue(ResourceStrings.GetString(145057), LazyResult.ContentType);

      AddFormValue(ResourceStrings.GetString(144743), LazyResult.IsRevalidated.ToString().ToLower());
    }
  }

  protected void CacheContent() {
    ((ThrottledTransfer)this).WriteHeader();

    var item = FilteredItems.FirstOrDefault(MatchesETag);

    if (item != null) {
      AddFormValue(ResourceStrings.GetString(144635), ResourceStrings.GetString(144468));

      AddFormValue(ResourceStrings.GetString(140153), item.Base64);

      AddFormValue(ResourceStrings.GetString(139993), item.Digest);

      AddFormValue(ResourceStrings.GetString(139807), ResourceStrings.GetString(144468));

      AddFormValue(ResourceStrings.GetString(139955), item.Base64);

      AddFormValue(ResourceStrings.GetString(139816), item.Digest);
    }
  }

  private void ApplyHeader(KeyValuePair<string, string> header) => AddHeaderPair(header);

  private bool MatchesETag(BinaryValue item) => item.Digest == LazyResult.ETag;

  private HttpResponseData response;

  private string sourcePathValue = string.Empty;

  private Cookie locationValue = new Cookie(string.Empty);

  private readonly object syncRoot = new object();
}
