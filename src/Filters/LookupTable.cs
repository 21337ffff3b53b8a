// LookupTable: the item types a sync filter condition can test for (FilterState kind 3).
using System.Collections.Generic;

internal static class LookupTable
{
    /// <summary>Item type key and name: 0 file, 1 folder.</summary>
    public static readonly CaseInsensitiveMap<int> b = new CaseInsensitiveMap<int>(new Dictionary<int, string>
    {
        { 0, "File" },
        { 1, "Folder" }
    }, 0, "File") { ignoreCase = true };
}
