// HandlerRegistry2: the buckets known per account (by the account's key), for name suggestions and the "already exists" check of the create-bucket dialog.
using System;
using System.Collections.Generic;
using System.Linq;

internal static class HandlerRegistry2
{
    private static readonly Dictionary<string, List<NameValueEntry>> entries = new Dictionary<string, List<NameValueEntry>>(StringComparer.Ordinal);

    /// <summary>Whether the account has a bucket of that name.</summary>
    public static bool HasHandler(string accountKey, NameValueEntry bucket)
    {
        lock (entries)
        {
            List<NameValueEntry> list;
            return entries.TryGetValue(accountKey ?? string.Empty, out list) && list.Any(entry => string.Equals(entry.Key, bucket.Key, StringComparison.Ordinal));
        }
    }

    /// <summary>Adds buckets to the account's list (a bucket of the same name is replaced).</summary>
    public static void AddHandlers(string accountKey, IEnumerable<NameValueEntry> added)
    {
        lock (entries)
        {
            List<NameValueEntry> list;
            if (!entries.TryGetValue(accountKey ?? string.Empty, out list))
            {
                entries[accountKey ?? string.Empty] = list = new List<NameValueEntry>();
            }
            foreach (NameValueEntry entry in added)
            {
                list.RemoveAll(known => string.Equals(known.Key, entry.Key, StringComparison.Ordinal));
                list.Add(entry);
            }
        }
    }

    /// <summary>The account's known buckets.</summary>
    public static NameValueEntry[] GetHandlers(string accountKey)
    {
        lock (entries)
        {
            List<NameValueEntry> list;
            return entries.TryGetValue(accountKey ?? string.Empty, out list) ? list.ToArray() : new NameValueEntry[0];
        }
    }
}
