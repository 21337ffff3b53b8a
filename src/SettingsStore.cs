using System;

/// <summary>
/// Singleton lookup of FetchThrottleTask entries; ReadValue casts back to that type, so CreateEntry
/// must match.
/// </summary>
internal sealed class SettingsStore : CachedLookup<Throttle>
{
    private static readonly Lazy<SettingsStore> lazyInstance = new Lazy<SettingsStore>(() => new SettingsStore());

    internal static SettingsStore Instance => lazyInstance.Value;

    protected override Throttle DefaultValue => new Throttle();

    protected override BaseRequest CreateEntry( string key)
    {
        return new FetchThrottleTask(key);
    }

    protected override Throttle ReadValue( BaseRequest request)
    {
        return ((FetchThrottleTask)request).Result;
    }

    protected override string GetCacheName()
    {
        return ResourceStrings.GetString(159626);
    }
}
