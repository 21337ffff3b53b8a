using System;
using System.Collections.Generic;

internal sealed class ProxyModeOptions : CaseInsensitiveMap<CopyResult>
{
    private static readonly Lazy<ProxyModeOptions> lazyInstance = new Lazy<ProxyModeOptions>(() => new ProxyModeOptions());

    public static ProxyModeOptions Instance => lazyInstance.Value;

    /// <summary>
    /// Names the three modes ProxyFactory handles; Failed, which ProxyFactory treats as unknown, is
    /// passed to the base separately.
    /// </summary>
    private ProxyModeOptions() :
        base(
            new Dictionary<CopyResult, string>
            {
                { CopyResult.Copied, ResourceStrings.GetString(161291) },
                { CopyResult.Skipped, ResourceStrings.GetString(161336) },
                { CopyResult.Replaced, ResourceStrings.GetString(159617) }
            },
            CopyResult.Failed,
            null)
    {
    }
}
