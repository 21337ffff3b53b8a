// NameTable: the names of what a sync filter condition tests (FilterState.Kind).
using System.Collections.Generic;

internal static class NameTable
{
    public static readonly CaseInsensitiveMap<int> Names = new CaseInsensitiveMap<int>(new Dictionary<int, string>
    {
        { 0, "Path" },
        { 1, "Size" },
        { 2, "Modified" },
        { 3, "Type" },
        { 4, "Name" }
    }, 0, "Path") { ignoreCase = true };
}
