// LabelCatalog: the connection modes of an account's request settings (RequestSettings.RetryCount): 0 application default, 1 secure HTTPS, 2 plain HTTP.
using System;
using System.Collections.Generic;

internal sealed class LabelCatalog : CaseInsensitiveMap<int>
{
    public static LabelCatalog Modes => instance.Value;

    private LabelCatalog() : base(new Dictionary<int, string> { { 0, "Application default" }, { 1, "HTTPS" }, { 2, "HTTP" } }, 0, null)
    {
    }

    private static readonly Lazy<LabelCatalog> instance = new Lazy<LabelCatalog>(() => new LabelCatalog());
}
