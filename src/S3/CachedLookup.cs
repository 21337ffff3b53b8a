// A per-account cache of a bucket property (region, lock settings, ...) that a request loads once on first use.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal abstract class CachedLookup<T>
{
    private readonly ConditionalWeakTable<ConfigItem3, Dictionary<string, T>> cache = new ConditionalWeakTable<ConfigItem3, Dictionary<string, T>>();
    private readonly object sync = new object();

    /// <summary>The value when the request cannot tell it.</summary>
    protected abstract T DefaultValue { get; }

    /// <summary>The request that reads the value of a bucket.</summary>
    protected abstract BaseRequest CreateEntry(string key);

    /// <summary>The value a finished request read.</summary>
    protected abstract T ReadValue(BaseRequest request);

    /// <summary>The name of this cache in the log.</summary>
    protected abstract string GetCacheName();

    private Dictionary<string, T> ValuesOf(ConfigItem3 item)
    {
        return this.cache.GetValue(item, _ => new Dictionary<string, T>());
    }

    /// <summary>Runs the request for a bucket; false (and the default value) if it failed.</summary>
    protected virtual bool TryLoad(ConfigItem3 item, string key, out T value)
    {
        BaseRequest request = this.CreateEntry(key);
        request.session = item;
        if (WorkerPool.TryExecute(request) && request.IsSucceeded)
        {
            value = this.ReadValue(request);
            return true;
        }
        Logger.LogInfo(string.Format("{0}: no value for {1} ({2})", this.GetCacheName(), key, request.ErrorSummary));
        value = this.DefaultValue;
        return false;
    }

    public bool Contains(ConfigItem3 item, string key)
    {
        if (item == null)
        {
            return false;
        }
        lock (this.sync)
        {
            return this.ValuesOf(item).ContainsKey(key ?? string.Empty);
        }
    }

    /// <summary>The cached value of a bucket; loads it by a request when it is not cached yet.</summary>
    public T GetOrAdd(ConfigItem3 item, string key)
    {
        if (item == null)
        {
            return this.DefaultValue;
        }
        key = key ?? string.Empty;
        lock (this.sync)
        {
            T cached;
            if (this.ValuesOf(item).TryGetValue(key, out cached))
            {
                return cached;
            }
        }
        T value;
        if (this.TryLoad(item, key, out value))
        {
            this.Store(item, key, value);
        }
        return value;
    }

    public void Store(ConfigItem3 item, string key, T value)
    {
        if (item == null)
        {
            return;
        }
        lock (this.sync)
        {
            this.ValuesOf(item)[key ?? string.Empty] = value;
        }
    }

    public void Evict(ConfigItem3 item, string key)
    {
        if (item == null)
        {
            return;
        }
        lock (this.sync)
        {
            this.ValuesOf(item).Remove(key ?? string.Empty);
        }
    }
}
