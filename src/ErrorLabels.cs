using System.Collections.Generic;

internal sealed class ErrorLabels : CaseInsensitiveMap<int>
{
    private ErrorLabels() : base(new Dictionary<int, string>
    {
        { 0, ResourceStrings.GetString(107989) }, { 1, ResourceStrings.GetString(107977) }, { 2, ResourceStrings.GetString(108010) }
    }, 0, null)
    {
    }

    public static ErrorLabels Instance => instance;

    private static readonly ErrorLabels instance = new ErrorLabels();
}
