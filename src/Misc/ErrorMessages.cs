// ErrorMessages: the names of the comparison operators of a filter Condition (Operator: 0 greater than, 1 less than, 2 equal/matches, 3 not equal/does not match).
using System;
using System.Collections.Generic;

internal sealed class ErrorMessages : CaseInsensitiveMap<int>
{
    public static ErrorMessages Instance => instance.Value;

    private ErrorMessages() : base(new Dictionary<int, string> { { 0, ">" }, { 1, "<" }, { 2, "=" }, { 3, "!=" } }, 2, null)
    {
    }

    private static readonly Lazy<ErrorMessages> instance = new Lazy<ErrorMessages>(() => new ErrorMessages());
}
