using System;
using System.Collections.Generic;

internal sealed class ErrorNames : CaseInsensitiveMap<int>
{
    private static readonly Lazy<ErrorNames> instance = new Lazy<ErrorNames>(() => new ErrorNames());

    public static ErrorNames Instance
    {
        get
        {
            return instance.Value;
        }
    }

    private ErrorNames() : base(new Dictionary<int, string>()
    {
        { 0, ResourceStrings.GetString(188656) },
        { 1, ResourceStrings.GetString(188423) }
    }, 2, null)
    {
    }
}
