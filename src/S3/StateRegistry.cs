// The per-account cache of a bucket's public access block settings, loaded by FeatureFetchJob.
using System;

internal sealed class StateRegistry : CachedLookup<FeatureFlags>
{
    private static readonly Lazy<StateRegistry> lazyInstance = new Lazy<StateRegistry>(() => new StateRegistry());

    internal static StateRegistry Instance => lazyInstance.Value;

    protected override FeatureFlags DefaultValue => new FeatureFlags();

    protected override BaseRequest CreateEntry(string key)
    {
        return new FeatureFetchJob(key);
    }

    protected override FeatureFlags ReadValue(BaseRequest request)
    {
        return ((FeatureFetchJob)request).Features;
    }

    protected override string GetCacheName()
    {
        return "public access block";
    }
}
