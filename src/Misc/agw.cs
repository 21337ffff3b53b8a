// agw: the names of the sync types of FormOptions.SourceMode, as written to a sync pair's JSON.
using System;
using System.Collections.Generic;

internal sealed class agw : CaseInsensitiveMap<int>
{
    public static agw b => instance.Value;
    private agw() : base(new Dictionary<int, string> { { 0, "none" }, { 1, "plain" }, { 2, "encrypted" } }, 0, null) { }
    private static readonly Lazy<agw> instance = new Lazy<agw>(() => new agw());
}
