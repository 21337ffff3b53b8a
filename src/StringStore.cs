using System;

internal sealed class StringStore : CachedLookup<string>
{
    private static readonly Lazy<StringStore> lazyInstance = new Lazy<StringStore>(() => new StringStore());

    internal static StringStore Instance => lazyInstance.Value;

    protected override string DefaultValue => EntryStore.Current.PrimaryEntry.Key;

    protected override BaseRequest CreateEntry( string key)
    {
        return new SettingLoader(key);
    }

    protected override string ReadValue( BaseRequest request)
    {
        return ((SettingLoader)request).Value;
    }

    protected override string GetCacheName()
    {
        return ResourceStrings.GetString(101660);
    }
}
