/*
 * Fetches a rule set for an identifier from a host and parses it with RuleSet4.Load into Result.
 * Execute resets a header first and returns early when IsReady is set. VersionId and IsVersioned
 * read whatever Result holds.
 */
using System.Linq;
using System.Net;

sealed class DetailsLoader : BaseRequest, IVersionedItem
{
  public RuleSet4 Result { get; private set; }

  /// <summary>
  /// Empty until Execute has set Result.
  /// </summary>
  public string VersionId => Result?.BuildMessage() ?? string.Empty;

  /// <summary>
  /// True if any rule's scope level is 1 or 2; false when Result or its Rules is null, and null
  /// rules are skipped.
  /// </summary>
  public bool IsVersioned => Result?.Rules?.Any(rule => rule?.Scope?.Level == 2 || rule?.Scope?.Level == 1) ?? false;

  protected override string BuildName() => ResourceStrings.GetString(150440) + Identifier + ResourceStrings.GetString(150281) + Host;

  public DetailsLoader(string id)
  {
    Identifier = id;
  }

  public DetailsLoader(string id, Cookie cookie)
  {
    Identifier = id;
    Host = cookie?.Name;
    Token = cookie?.Value;
  }

  public override void Execute()
  {
    ResetHeader(ResourceStrings.GetString(150340));
    if (IsReady) { return; }
    LogDisplay();

    Result = RuleSet4.Load(FetchWithKey(null, null));
    LogAndSetInfo(ResourceStrings.GetString(150397) + Identifier + ResourceStrings.GetString(150180) + Host);
  }
}
