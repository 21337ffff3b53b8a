using System;

/// <summary>
/// Singleton lookup that builds StatusTask entries; ReadValue casts back to StatusTask, so
/// CreateEntry must keep returning that type.
/// </summary>
internal sealed class AcnStore : CachedLookup<ProcessState>
{
    private static readonly Lazy<AcnStore> lazyInstance = new Lazy<AcnStore>(() => new AcnStore());

    internal static AcnStore Instance => lazyInstance.Value;

    protected override ProcessState DefaultValue => new ProcessState();

    protected override BaseRequest CreateEntry( string key)
    {
        return new StatusTask(key);
    }

    protected override ProcessState ReadValue( BaseRequest request)
    {
        return ((StatusTask)request).Status;
    }

    protected override string GetCacheName()
    {
        return ResourceStrings.GetString(101381);
    }
}
