using System;
using System.Collections.Generic;

internal sealed class StatusLookup3 : CaseInsensitiveMap<int>
{
    private static readonly Lazy<StatusLookup3> instance = new Lazy<StatusLookup3>(() => new StatusLookup3());

    public static StatusLookup3 Instance
    {
        get { return instance.Value; }
    }

    private StatusLookup3()
        : base(new Dictionary<int, string>
        {
            { 0, ResourceStrings.GetString(157401) },
            { 1, ResourceStrings.GetString(156767) },
            { 2, ResourceStrings.GetString(156746) }
        }, 3, null)
    {
    }
}
