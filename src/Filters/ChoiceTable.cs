// ChoiceTable: the names of a sync filter's match modes (all or any of its conditions).
using System.Collections.Generic;

internal static class ChoiceTable
{
    /// <summary>The modes as offered in the filter editor.</summary>
    public static readonly CaseInsensitiveMap<int> Names = new CaseInsensitiveMap<int>(new Dictionary<int, string>
    {
        { 0, "All conditions must match" },
        { 1, "Any condition must match" }
    }, 0, "All conditions must match") { ignoreCase = true };

    /// <summary>The modes as shown in the filter list.</summary>
    public static readonly CaseInsensitiveMap<int> Labels = new CaseInsensitiveMap<int>(new Dictionary<int, string>
    {
        { 0, "All" },
        { 1, "Any" }
    }, 0, "All") { ignoreCase = true };
}
