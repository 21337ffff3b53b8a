/*
 * Sends a RuleSet4 supplied at construction to a host. Execute resets a header, returns early when
 * IsReady is set, then passes Result.BuildReport() to FetchPut and logs the identifier and host.
 */
using System.Net;

sealed class ResultTask : BaseRequest
{
  public RuleSet4 Result { get; private set; }

  protected override string BuildName() => ResourceStrings.GetString(150178) + Identifier + ResourceStrings.GetString(150266) + Host;

  public ResultTask(string id, RuleSet4 rules)
  {
    Identifier = id;
    Result = rules;
  }

  public ResultTask(string id, Cookie cookie, RuleSet4 rules)
  {
    Identifier = id;
    Result = rules;
    Host = cookie?.Name;
    Token = cookie?.Value;
  }

  public override void Execute()
  {
    ResetHeader(ResourceStrings.GetString(150070));
    if (IsReady) { return; }
    LogDisplay();

    // Result comes only from the constructor, so the rules passed in must be non-null.
    FetchPut(Result.BuildReport(), null);
    LogAndSetInfo(ResourceStrings.GetString(150099) + Identifier + ResourceStrings.GetString(143595) + Host);
  }
}
