/*
 * A lazily built, process-wide map between severity numbers 0 to 2 and their names. Like
 * EntryKinds, it passes -1 to the base map as its default.
 */
using System;
using System.Collections.Generic;

internal sealed class SeverityNames : CaseInsensitiveMap<int>
{
    public static SeverityNames Instance => Subject.Value;

    private SeverityNames() : base(new Dictionary<int, string> { { 0, ResourceStrings.GetString(195144) }, { 1, ResourceStrings.GetString(195170) }, { 2, ResourceStrings.GetString(195180) } }, -1, null)
    {
    }

    private static readonly Lazy<SeverityNames> Subject = new Lazy<SeverityNames>(() => new SeverityNames());
}
