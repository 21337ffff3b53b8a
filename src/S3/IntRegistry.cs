// The per-account cache of a bucket's status code read by StatusFetchJob (3 while unknown).
using System;

internal sealed class IntRegistry : CachedLookup<int>
{
    private static readonly Lazy<IntRegistry> lazyInstance = new Lazy<IntRegistry>(() => new IntRegistry());

    internal static IntRegistry Instance => lazyInstance.Value;

    protected override int DefaultValue => 3;

    protected override BaseRequest CreateEntry(string key)
    {
        return new StatusFetchJob(key);
    }

    protected override int ReadValue(BaseRequest request)
    {
        return ((StatusFetchJob)request).Status;
    }

    protected override string GetCacheName()
    {
        return "bucket status";
    }
}
