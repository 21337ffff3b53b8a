/*
 * String helpers for storage-style paths and URLs. The path helpers add or test prefixes and
 * suffixes, and they cut strings at the first character of a separator. The URL builders read the
 * selected entry from EntryStore and resolve a host for the bucket through StringStore and the
 * entry's Lookup. They then append a cookie part whose name is byte-encoded by UrlEncodeSegment.
 * IsAllowedRoute chooses which of two layouts BuildEntryUrl emits, and every literal piece comes
 * from ResourceStrings by numeric id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

internal sealed class UrlHelper
{
    /// <summary>
    /// Null or empty input comes back unchanged, so an empty value never becomes just the suffix.
    /// </summary>
    public static string EnsureSuffix(string value, string suffix)
    {
        if (!string.IsNullOrEmpty(value) && !value.EndsWith(suffix))
        {
            return value + suffix;
        }
        return value;
    }

    public static string EnsureTrailingSlash(string value)
    {
        return UrlHelper.EnsureSuffix(value, ResourceStrings.GetString(169125));
    }

    public static string FormatTaggedPath(string path, Cookie cookie)
    {
        return ResourceStrings.GetString(169123) + path + ResourceStrings.GetString(169133) + FormatCookiePart(cookie);
    }

    /// <summary>
    /// This follows the same rule as EnsureSuffix but at the front: null or empty values are
    /// returned as they are.
    /// </summary>
    public static string EnsureLeadingSlash(string value)
    {
        if (!string.IsNullOrEmpty(value) && !value.StartsWith(ResourceStrings.GetString(169131)))
        {
            return value.Insert(0, ResourceStrings.GetString(169131));
        }
        return value;
    }

    public static bool HasTrailingSlash(string value)
    {
        return !string.IsNullOrEmpty(value) && value.EndsWith(ResourceStrings.GetString(169129));
    }

    public static string NormalizeSeparators(string value)
    {
        return value.Replace(ResourceStrings.GetString(169175), ResourceStrings.GetString(169173));
    }

    /// <summary>
    /// The target is the platform's directory separator, so the result differs between Windows and
    /// Unix-like systems.
    /// </summary>
    public static string RestoreSeparators(string value)
    {
        return value.Replace(ResourceStrings.GetString(169171), System.IO.Path.DirectorySeparatorChar.ToString());
    }

    /// <summary>
    /// Contains tests the whole resource string, but the cut uses only its first character. A null
    /// value throws, and a value ending in that character yields an empty string.
    /// </summary>
    public static string GetLastSegment(string value)
    {
        if (!value.Contains(ResourceStrings.GetString(169183)))
        {
            return value;
        }
        return value.Substring(value.LastIndexOf(ResourceStrings.GetString(169183)[0]) + 1);
    }

    /// <summary>
    /// This yields lazily. A null prefix matches every item. With prefix "a/" and items "a/b/c",
    /// "a/d", "a/", it yields "b/" and "d". For "a/", the remainder is empty, so GetFirstSegment
    /// returns null and the item is skipped. Repeated children are yielded again, not merged.
    /// </summary>
    public static IEnumerable<string> GetChildSegments(string prefix, IEnumerable<string> items, string separator = "/")
    {
        string text = prefix;
        if (text == null)
        {
            text = string.Empty;
        }
        foreach (string item in items)
        {
            if (!string.IsNullOrEmpty(item) && item.StartsWith(text))
            {
                string text3 = UrlHelper.GetFirstSegment(item.Substring(text.Length), separator);
                if (!string.IsNullOrEmpty(text3))
                {
                    yield return text3;
                }
            }
        }
    }

    /// <summary>
    /// Only separator[0] is used. "a/b/c/" is trimmed to "a/b/c", the last separator is at index 3,
    /// and the result is "a/b/". A value with no separator, or only separators, gives an empty
    /// string.
    /// </summary>
    public static string GetDirectory(string value, string separator = "/")
    {
        if (string.IsNullOrEmpty(value))
        {
            return string.Empty;
        }
        string text = value.TrimEnd(separator[0]);
        int num = text.LastIndexOf(separator[0]);
        if (num < 0)
        {
            return string.Empty;
        }
        return text.Substring(0, num + 1);
    }

    /// <summary>
    /// The result keeps the separator: "b/c" gives "b/", "d" gives "d", and null or empty gives
    /// null.
    /// </summary>
    public static string GetFirstSegment(string value, string separator = "/")
    {
        if (string.IsNullOrEmpty(value))
        {
            return null;
        }
        int num = value.IndexOf(separator[0]);
        if (num < 0)
        {
            return value;
        }
        return value.Substring(0, num + 1);
    }

    /// <summary>
    /// The scheme follows the selected entry's Active flag. The method returns null when no entry
    /// is selected.
    /// </summary>
    public static string BuildDefaultUrl(string bucket, Cookie cookie)
    {
        ConfigItem3 val = EntryStore.SelectedEntry;
        if (val == null)
        {
            return null;
        }
        return BuildEntryUrl(val, val.Active, bucket, cookie);
    }

    /// <summary>
    /// Here the caller chooses the scheme; a missing entry is handled by BuildEntryUrl returning
    /// null.
    /// </summary>
    public static string BuildUrl(bool secure, string bucket, Cookie cookie)
    {
        return BuildEntryUrl(EntryStore.SelectedEntry, secure, bucket, cookie);
    }

    private static string BuildEntryUrl(ConfigItem3 entry, bool secure, string bucket, Cookie cookie)
    {
        if (entry == null || string.IsNullOrEmpty(bucket))
        {
            return null;
        }
        string text = (secure ? Uri.UriSchemeHttps : Uri.UriSchemeHttp);
        // The bucket is registered with StringStore for this entry, and the result is passed to
        // entry.Lookup to get the host.
        string text2 = entry.Lookup(StringStore.Instance.GetOrAdd(entry, bucket));
        // The bucket-first layout is used when the route is not allowed, unless the URL is secure
        // and the bucket contains the joiner string. Otherwise the host comes first and the bucket
        // follows as a path segment.
        if (!IsAllowedRoute(entry, bucket, text2, (cookie != null) ? cookie.Name : null) && (!secure || !bucket.Contains(ResourceStrings.GetString(169181))))
        {
            return text + ResourceStrings.GetString(169179) + bucket + ResourceStrings.GetString(169181) + text2 + ResourceStrings.GetString(169200) + FormatCookiePart(cookie);
        }
        return text + ResourceStrings.GetString(169179) + text2 + ResourceStrings.GetString(169200) + bucket + ResourceStrings.GetString(169200) + FormatCookiePart(cookie);
    }

    public static string BuildRouteUrl(string bucket, Cookie cookie)
    {
        ConfigItem3 val = EntryStore.SelectedEntry;
        if (val == null || string.IsNullOrEmpty(bucket))
        {
            return null;
        }
        // This always emits the host-then-bucket layout, with no IsAllowedRoute check and with its
        // own resource ids.
        string arg = (val.Active ? Uri.UriSchemeHttps : Uri.UriSchemeHttp);
        string arg2 = val.Lookup(StringStore.Instance.GetOrAdd(val, bucket));
        return arg + ResourceStrings.GetString(168987) + arg2 + ResourceStrings.GetString(169002) + bucket + ResourceStrings.GetString(169002) + FormatCookiePart(cookie);
    }

    /// <summary>
    /// For a null cookie, UrlEncode(null) returns null and concatenating two nulls gives "", so
    /// nothing is appended. Only the name is encoded; ValueHeader is appended as is.
    /// </summary>
    private static string FormatCookiePart(Cookie cookie)
    {
        return UrlEncode(cookie?.Name) + cookie?.ValueHeader;
    }

    public static bool IsAllowedRoute(ConfigItem3 entry, string bucket, string host, string name)
    {
        if (string.IsNullOrEmpty(bucket))
        {
            return false;
        }
        // A matching name prefix returns true before the host is inspected.
        if (name != null && name.StartsWith(ResourceStrings.GetString(169031)))
        {
            return true;
        }
        string text = host;
        // host must be non-null from here on.
        if (host.Contains(ResourceStrings.GetString(169039)))
        {
            text = StringExtensions.SplitByColon(host).First();
        }
        // Only an all-lowercase bucket without the marker and with a non-suspicious host depends
        // on the entry: it is allowed only when MinCount is zero. Every other case returns true.
        if (bucket == bucket.ToLower() && !bucket.Contains(ResourceStrings.GetString(170600)) && !PatternMatcher.IsSuspicious(text))
        {
            return entry.MinCount == 0;
        }
        return true;
    }

    public static string UrlEncode(string value)
    {
        return UrlEncodeSegment(value, false);
    }

    public static string UrlEncodeSegment(string value, bool encodeSlash)
    {
        if (string.IsNullOrEmpty(value))
        {
            return value;
        }
        StringBuilder stringBuilder = new StringBuilder();
        // Encoding works on UTF-8 bytes, so a character like 'é', which is two bytes, emits two
        // formatted pieces.
        byte[] bytes = new UTF8Encoding().GetBytes(value);
        for (int i = 0; i < bytes.Length; i++)
        {
            byte b2 = bytes[i];
            // Unreserved ASCII letters, digits and the four listed symbols are copied unchanged.
            if ((b2 >= 'A' && b2 <= 'Z') || (b2 >= 'a' && b2 <= 'z') || (b2 >= '0' && b2 <= '9') || b2 == '_' || b2 == '-' || b2 == '~' || b2 == '.')
            {
                stringBuilder.Append((char)b2);
            }
            else if (b2 == '/')
            {
                if (encodeSlash)
                {
                    stringBuilder.Append(ResourceStrings.GetString(170149));
                }
                else
                {
                    stringBuilder.Append((char)b2);
                }
            }
            else
            {
                // Every other byte, including space, goes through the resource format string one
                // byte at a time.
                stringBuilder.AppendFormat(ResourceStrings.GetString(170198), b2);
            }
        }
        return stringBuilder.ToString();
    }
}
