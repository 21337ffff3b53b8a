using System;

internal sealed class IntStore : CachedLookup<int>
{
    private static readonly Lazy<IntStore> lazyInstance = new Lazy<IntStore>(() => new IntStore());

    internal static IntStore Instance => lazyInstance.Value;

    protected override int DefaultValue => 2;

    protected override BaseRequest CreateEntry( string key)
    {
        return new StatusFetch(key);
    }

    protected override int ReadValue( BaseRequest request)
    {
        return ((StatusFetch)request).Status.StatusCode;
    }

    protected override string GetCacheName()
    {
        return ResourceStrings.GetString(101523);
    }
}
