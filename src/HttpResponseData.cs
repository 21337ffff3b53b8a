/*
 * Turns an HTTP response's headers into a typed snapshot, and defines two requests built on it.
 * FromResponse copies the headers into one dictionary, and each Parse helper reads a single header
 * from it, falling back to a default (MinValue, empty string, -1, Category.None, a new ItemState)
 * when that header is absent. RetryingFetch.Execute gets such a snapshot through Fetch and can
 * fetch again when a WebException leaves one particular statusText. StepExecutor makes sure its
 * host path ends in a slash, then sends a zero checksum through FetchPut.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;

sealed class HttpResponseData
{
  /// <summary>
  /// Stays -1 until FromResponse fills it; RetryingFetch copies it into totalBytes.
  /// </summary>
  public long ContentLength = -1L;
  public Dictionary<string, string> Headers { get; private set; } = new Dictionary<string, string>();
  public Digest Security { get; private set; } = Digest.Empty;
  public ItemState Cache { get; private set; } = new ItemState();
  public DateTime LastModified { get; private set; } = DateTime.MinValue;
  public DateTime Expires { get; private set; } = DateTime.MinValue;
  public Category Encoding { get; private set; } = Category.None;
  public CacheHeaders Cookies { get; private set; } = new CacheHeaders();
  public string ETag { get; private set; } = string.Empty;
  public string ContentType { get; private set; } = string.Empty;
  public bool IsRevalidated { get; private set; } = false;
  /// <summary>
  /// -1 means no recognised cache header; ParseCacheState sets 0, 1 or 2.
  /// </summary>
  public int CacheState { get; private set; } = -1;

  public static HttpResponseData FromResponse(HttpWebResponse resp)
  {
    // Headers are read once here and the same dictionary goes to every parser, so a header missing
    // from it gives each field its default.
    var headers = ReadHeaders(resp.Headers);

    return new HttpResponseData {
      ContentLength = resp.ContentLength,
      Headers = headers,
      Security = SettingKeyMap.FromDictionary(headers),
      Cache = ParseState(headers),
      LastModified = ParseLastModified(headers),
      Expires = ParseExpires(headers),
      Encoding = ParseEncoding(headers),
      Cookies = CacheHeaders.Parse(headers),
      ETag = ParseETag(headers),
      ContentType = ParseContentType(headers),
      IsRevalidated = ParseRevalidated(headers),
      CacheState = ParseCacheState(headers)
    };
  }

  private static Dictionary<string, string> ReadHeaders(WebHeaderCollection hc) { return hc.AllKeys.ToDictionary(k => k, k => hc[k]); }

  private static ItemState ParseState(Dictionary<string, string> d)
  {
    // The first header takes precedence and its raw value goes to ItemState.Parse. Otherwise
    // PrimaryFlag and Version 1 are set only when the second header equals one exact string. Any
    // other case yields a default ItemState.
    if (DictionaryHelper.HasKey(d, ResourceStrings.GetString(147447))) { return ItemState.Parse(DictionaryHelper.GetValue(d, ResourceStrings.GetString(147447))); }
    if (DictionaryHelper.HasKey(d, ResourceStrings.GetString(146881)) && ResourceStrings.GetString(146928) == DictionaryHelper.GetValue(d, ResourceStrings.GetString(146881)))
    {
      return new ItemState { PrimaryFlag = true, Version = 1 };
    }
    return new ItemState();
  }

  private static DateTime ParseLastModified(Dictionary<string, string> dict)
  {
    // The first header is parsed by ServerClock without a guard. The second header is parsed with
    // the invariant culture, and a parse failure there is logged and ends in DateTime.MinValue.
    if (DictionaryHelper.HasKey(dict, ResourceStrings.GetString(146939))) { return ServerClock.ParseTimestamp(DictionaryHelper.GetValue(dict, ResourceStrings.GetString(146939))); }
    if (DictionaryHelper.HasKey(dict, ResourceStrings.GetString(146718)))
    {
      string val = DictionaryHelper.GetValue(dict, ResourceStrings.GetString(146718));
      try { return DateTime.Parse(val, CultureInfo.InvariantCulture); }
      catch
      {
        Logger.LogWarning(ResourceStrings.GetString(146739) + val);
      }
    }
    return DateTime.MinValue;
  }

  private static DateTime ParseExpires(Dictionary<string, string> cltempheaders)
  {
    // A value that fails to parse is logged and not rethrown, so a bad header leaves Expires at
    // DateTime.MinValue.
    if (DictionaryHelper.HasKey(cltempheaders, ResourceStrings.GetString(146805)))
    {
      string val = DictionaryHelper.GetValue(cltempheaders, ResourceStrings.GetString(146805));
      try { return DateTime.Parse(val, CultureInfo.InvariantCulture); }
      catch
      {
        Logger.LogWarning(ResourceStrings.GetString(146791) + val);
      }
    }
    return DateTime.MinValue;
  }

  private static Category ParseEncoding(Dictionary<string, string> d) => DictionaryHelper.HasKey(d, ResourceStrings.GetString(146618)) ? ChannelKindCatalog.Current[DictionaryHelper.GetValue(d, ResourceStrings.GetString(146618))] : Category.None;
  private static string ParseETag(Dictionary<string, string> d) => DictionaryHelper.HasKey(d, ResourceStrings.GetString(146646)) ? DictionaryHelper.GetValue(d, ResourceStrings.GetString(146646)) : string.Empty;
  private static string ParseContentType(Dictionary<string, string> d) => DictionaryHelper.HasKey(d, ResourceStrings.GetString(146680)) ? DictionaryHelper.GetValue(d, ResourceStrings.GetString(146680)) : string.Empty;
  /// <summary>
  /// bool.Parse accepts only "true" or "false", ignoring case and surrounding whitespace. Any other
  /// value throws out of FromResponse.
  /// </summary>
  private static bool ParseRevalidated(Dictionary<string, string> d) => DictionaryHelper.HasKey(d, ResourceStrings.GetString(140259)) && bool.Parse(DictionaryHelper.GetValue(d, ResourceStrings.GetString(140259)));
  private static int ParseCacheState(Dictionary<string, string> ch)
  {
    // A value that matches the first string gives 0 and one that matches the second gives 1. Any
    // other value is logged and falls through, so a second header that is merely present can still
    // give 2. Without either header the result is -1.
    if (DictionaryHelper.HasKey(ch, ResourceStrings.GetString(140125)))
    {
      string val = DictionaryHelper.GetValue(ch, ResourceStrings.GetString(140125));
      if (ResourceStrings.GetString(140144) == val) { return 0; }
      if (ResourceStrings.GetString(142175) == val) { return 1; }
      Logger.LogWarning(ResourceStrings.GetString(141993) + val);
    }
    if (DictionaryHelper.HasKey(ch, ResourceStrings.GetString(142077))) { return 2; }
    return -1;
  }
}

sealed class RetryingFetch : ThrottledTransfer
{
  private readonly BinaryValue fallback;

  public HttpResponseData Response { get; private set; }
  protected override string BuildName() => ResourceStrings.GetString(141951) + Identifier + ResourceStrings.GetString(141748) + Host;

  public RetryingFetch(string id, Cookie cookie, BinaryValue fallback = null)
  {
    // Starts as an empty snapshot so Response is never null before Execute.
    Response = new HttpResponseData();
    this.Identifier = id;
    this.Host = cookie?.Name;
    this.Token = cookie?.Value;
    this.fallback = fallback;
  }

  public override void Execute()
  {
    if (((BaseRequest)this).IsReady) { return; }

    LogDisplay();
    // Only the first archive is reported.
    if (Archives.Any()) { ReportArchive(Archives.First()); }

    if (session is StandardRateSchedule) { AddFormValue(ResourceStrings.GetString(141817), ResourceStrings.GetString(141589)); }
    try { Response = Fetch(); }
    catch (WebException we)
    {
      // HandleWebException runs before statusText is compared. For any status other than the one
      // compared here, the original exception is rethrown.
      HandleWebException(we);
      if (ResourceStrings.GetString(141575) != statusText) { throw; }
      if (fallback != null)
      {
        LogInfo(ResourceStrings.GetString(141626) + Identifier + ResourceStrings.GetString(141632) + Host);
        ReportArchive(fallback);
        try
        {
          // Cleared so the first failure's status cannot decide the retry's check.
          statusText = string.Empty;
          Response = Fetch();
        }
        catch (WebException retryError)
        {
          HandleWebException(retryError);
          if (ResourceStrings.GetString(141575) != statusText) { throw; }
        }
      }
      // Reached when there is no fallback, or when the fallback attempt failed with the same
      // status. The header is rewritten and one last unguarded fetch is made, so a failure here
      // propagates.
      if (ResourceStrings.GetString(141575) == statusText) { this.WriteHeader(); Response = Fetch(); }
    }
    totalBytes = Response.ContentLength;
    LogAndSetInfo(ResourceStrings.GetString(141646) + Identifier + ResourceStrings.GetString(141632) + Host);
  }

  private HttpResponseData Fetch()
  {
    var hr = GetValidResponse(CreateRequest2(ResourceStrings.GetString(141475), null, null, null));
    // The finally block disposes the response even when parsing throws, since the snapshot keeps
    // only copied values.
    try { return HttpResponseData.FromResponse(hr); }
    finally { if (hr != null) { hr.Dispose(); } }
  }
}

sealed class StepExecutor : RemoteDocumentBase
{
  protected override string BuildName() => ResourceStrings.GetString(141533) + Identifier + ResourceStrings.GetString(141313) + Host + ResourceStrings.GetString(141327);

  public StepExecutor(string id, string path)
  {
    Identifier = id;
    // Host holds a path with a trailing slash, not a cookie name as in the other requests.
    Host = UrlHelper.EnsureTrailingSlash(path);
  }

  public override void Execute()
  {
    if (((BaseRequest)this).IsReady) { return; }

    LogDisplay();
    // The steps run in order: disable, load cookies, remove the header named by Host, then a zero
    // checksum before FetchPut with no payload.
    isDisabled = true;
    LoadCookiesAlt();
    RemoveHeader(Host);
    AddChecksum(0L);
    FetchPut(null, null);
    LogAndSetInfo(ResourceStrings.GetString(141324) + Identifier + ResourceStrings.GetString(141350) + Host);
  }

  public override string ToString() => ResourceStrings.GetString(141425) + Identifier + ResourceStrings.GetString(141419) + Host;
}
