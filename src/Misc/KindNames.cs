// KindNames: the S3 restore tiers (0 Expedited, 1 Standard, 2 Bulk) by index, as sent in a restore request's <Tier> and listed by StorageReportForm.
using System;
using System.Collections.Generic;

internal sealed class KindNames : CaseInsensitiveMap<int>
{
    public static KindNames Map => instance.Value;

    private KindNames() : base(new Dictionary<int, string> { { 0, "Expedited" }, { 1, "Standard" }, { 2, "Bulk" } }, 1, null)
    {
        ignoreCase = true;
    }

    private static readonly Lazy<KindNames> instance = new Lazy<KindNames>(() => new KindNames());
}
