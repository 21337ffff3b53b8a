using System;

internal sealed class TiStore : CachedLookup<ModeSetting>
{
    private static readonly Lazy<TiStore> lazyInstance = new Lazy<TiStore>(() => new TiStore());

    internal static TiStore Instance => lazyInstance.Value;

    protected override ModeSetting DefaultValue => new ModeSetting();

    protected override BaseRequest CreateEntry( string key)
    {
        return new ModeLoader(key);
    }

    protected override ModeSetting ReadValue( BaseRequest request)
    {
        return ((ModeLoader)request).Mode;
    }

    protected override string GetCacheName()
    {
        return ResourceStrings.GetString(152944);
    }

    /// <summary>
    /// Never loads from a ConfigItem3; always yields a fresh default and false, leaving values to
    /// ModeLoader entries.
    /// </summary>
    protected override bool TryLoad( ConfigItem3 item, string key, out ModeSetting value)
    {
        value = DefaultValue;
        return false;
    }
}
