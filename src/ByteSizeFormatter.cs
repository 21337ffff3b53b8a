/*
 * Utility extensions for collections, strings, URIs, dates and XML nodes, plus lookup maps and
 * boolean-to-value mappings, all built on plain dictionaries and LINQ. Most user-visible text
 * comes from ResourceStrings by numeric id and is never written literally here. ByteSizeFormatter
 * is the one public type: it picks a binary unit for a byte count, divides down to a float, and
 * can append the exact count with grouped digits by reusing CommonExtensions.Batch.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

internal static class CommonExtensions
{
    public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
    {
        foreach (T item in source)
        {
            action.Invoke(item);
        }
    }

    /// <summary>
    /// Splits the sequence into consecutive chunks of batchSize; the last chunk holds the
    /// remainder. For 7 items and size 3: 7/3 = 2, remainder 1 bumps it to 3 batches, yielding
    /// items 0–2, 3–5 and 6. The source is enumerated by each Count() call and again by every
    /// Skip/Take, so it must give the same items each time. A batchSize of zero throws
    /// DivideByZeroException.
    /// </summary>
    public static IEnumerable<IEnumerable<T>> Batch<T>(this IEnumerable<T> source, int batchSize)
    {
        int batchCount = source.Count() / batchSize;
        if (source.Count() % batchSize > 0)
        {
            batchCount = batchCount + 1;
        }

        for (int index = 0; index < batchCount; index++)
        {
            yield return source.Skip(index * batchSize).Take(batchSize);
        }
    }

    public static bool IsNullOrEmpty(this Array array)
    {
        return array == null || array.Length == 0;
    }

    /// <summary>
    /// Gives the host alone when the scheme's default port is used, otherwise the host joined to
    /// the port number by a resource string.
    /// </summary>
    public static string GetHostAndPort(this Uri uri)
    {
        if (!uri.IsDefaultPort)
        {
            return uri.Host + ResourceStrings.GetString(218218) + uri.Port.ToString();
        }

        return uri.Host;
    }
}

/// <summary>
/// Lookup in both directions over one dictionary: key-to-value is a hash lookup, value-to-key is a
/// linear scan. A miss returns the configured default instead of throwing.
/// </summary>
internal class BidirectionalMap<TKey, TValue>
{
    protected readonly Dictionary<TKey, TValue> entries;
    protected readonly TKey defaultKey;
    protected readonly TValue defaultValue;

    public BidirectionalMap(Dictionary<TKey, TValue> entries, TKey defaultKey, TValue defaultValue)
    {
        this.entries = entries;
        this.defaultKey = defaultKey;
        this.defaultValue = defaultValue;
    }

    public TKey[] Keys
    {
        get
        {
            return entries.Keys.ToArray();
        }
    }

    public TValue[] Values
    {
        get
        {
            return entries.Values.ToArray();
        }
    }

    /// <summary>
    /// Both indexers share the compiled name "f", so they are overloads of one indexed property
    /// told apart by argument type.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("f")]
    public TValue this[TKey key]
    {
        get
        {
            return this.GetValue(key);
        }
    }

    /// <summary>
    /// A missing key returns defaultValue rather than throwing.
    /// </summary>
    public virtual TValue GetValue(TKey key)
    {
        if (!entries.ContainsKey(key))
        {
            return defaultValue;
        }

        return entries[key];
    }

    [System.Runtime.CompilerServices.IndexerName("f")]
    public TKey this[TValue item]
    {
        get
        {
            return this.GetKey(item);
        }
    }

    /// <summary>
    /// Returns the key of the first entry whose value matches, in dictionary enumeration order.
    /// Equals is called on each stored value, so stored values must be non-null. No match gives
    /// defaultKey.
    /// </summary>
    public virtual TKey GetKey(TValue value)
    {
        foreach (KeyValuePair<TKey, TValue> pair in entries)
        {
            if (pair.Value.Equals((object)value))
            {
                return pair.Key;
            }
        }

        return defaultKey;
    }
}

/// <summary>
/// Map with string values whose reverse lookup can ignore case and whose lookups can throw on a
/// miss. Both flags are public fields that start false, so until set it behaves exactly like the
/// base map.
/// </summary>
internal class CaseInsensitiveMap<TKey> : BidirectionalMap<TKey, string>
{
    public bool throwOnMissing;
    public bool ignoreCase;

    public CaseInsensitiveMap(Dictionary<TKey, string> entries, TKey defaultKey, string defaultValue)
        : base(entries, defaultKey, defaultValue)
    {
    }

    /// <summary>
    /// With throwOnMissing set, an absent key throws instead of returning the default; the message
    /// is a resource format string filled with the key.
    /// </summary>
    public override string GetValue(TKey key)
    {
        if (!entries.ContainsKey(key) && this.throwOnMissing)
        {
            throw new Exception(string.Format(ResourceStrings.GetString(220068), (object)key));
        }

        return base.GetValue(key);
    }

    /// <summary>
    /// Without ignoreCase this is the base exact-match scan, optionally preceded by an existence
    /// check that throws. With ignoreCase, values are compared under invariant-culture case folding
    /// and the first match in enumeration order wins.
    /// </summary>
    public override TKey GetKey(string value)
    {
        if (!this.ignoreCase)
        {
            if (this.throwOnMissing && !entries.ContainsValue(value))
            {
                throw new Exception(ResourceStrings.GetString(220149) + value);
            }

            return base.GetKey(value);
        }

        foreach (KeyValuePair<TKey, string> pair in entries)
        {
            if (pair.Value.Equals(value, StringComparison.InvariantCultureIgnoreCase))
            {
                return pair.Key;
            }
        }

        if (this.throwOnMissing)
        {
            throw new Exception(ResourceStrings.GetString(220149) + value);
        }

        return defaultKey;
    }
}

/// <summary>
/// Converts between bool and a representation T in both directions through two indexers that share
/// the compiled name "a"; subclasses supply the two representations and the conversion rules.
/// </summary>
internal abstract class BooleanMapping<T>
{
    protected abstract T TrueValue
    {
        get;
    }

    protected abstract T FalseValue
    {
        get;
    }

    protected abstract T FromBool(bool value);
    protected abstract bool IsTrue(T value);

    [System.Runtime.CompilerServices.IndexerName("a")]
    public T this[bool flag]
    {
        get
        {
            return this.FromBool(flag);
        }
    }

    [System.Runtime.CompilerServices.IndexerName("a")]
    public bool this[T item]
    {
        get
        {
            return this.IsTrue(item);
        }
    }
}

internal abstract class StringBooleanMapping : BooleanMapping<string>
{
    protected override string FromBool(bool value)
    {
        if (!value)
        {
            return this.FalseValue;
        }

        return this.TrueValue;
    }

    /// <summary>
    /// Only a case-insensitive match with TrueValue counts as true; any other text, including null
    /// or the FalseValue, yields false.
    /// </summary>
    protected override bool IsTrue(string value)
    {
        return string.Equals(value, this.TrueValue, StringComparison.InvariantCultureIgnoreCase);
    }
}

internal sealed class TextBooleanMapping : StringBooleanMapping
{
    /// <summary>
    /// Each access builds a new instance; the object has no state, so instances are
    /// interchangeable.
    /// </summary>
    public static TextBooleanMapping Instance
    {
        get
        {
            return new TextBooleanMapping();
        }
    }

    protected override string TrueValue
    {
        get
        {
            return ResourceStrings.GetString(219989);
        }
    }

    protected override string FalseValue
    {
        get
        {
            return ResourceStrings.GetString(219992);
        }
    }
}

internal sealed class AltTextBooleanMapping : StringBooleanMapping
{
    public static AltTextBooleanMapping Instance
    {
        get
        {
            return new AltTextBooleanMapping();
        }
    }

    protected override string TrueValue
    {
        get
        {
            return ResourceStrings.GetString(219983);
        }
    }

    protected override string FalseValue
    {
        get
        {
            return ResourceStrings.GetString(219796);
        }
    }
}

internal sealed class ByteBooleanMapping : BooleanMapping<byte>
{
    public static ByteBooleanMapping Instance
    {
        get
        {
            return new ByteBooleanMapping();
        }
    }

    protected override byte TrueValue
    {
        get
        {
            return 1;
        }
    }

    protected override byte FalseValue
    {
        get
        {
            return 0;
        }
    }

    protected override byte FromBool(bool value)
    {
        if (!value)
        {
            return this.FalseValue;
        }

        return this.TrueValue;
    }

    protected override bool IsTrue(byte value)
    {
        // Only 1 is true; 0 and every other byte, such as 2, read as false.
        return this.TrueValue == value;
    }
}

internal static class PluralHelper
{
    /// <summary>
    /// Zero, one and negative counts get no suffix; any count of two or more gets the resource
    /// suffix.
    /// </summary>
    public static string GetPluralSuffix(long count)
    {
        if (count <= 1L)
        {
            return "";
        }

        return ResourceStrings.GetString(219803);
    }

    public static string GetPluralSuffix(int count)
    {
        return PluralHelper.GetPluralSuffix((long)count);
    }

    public static string GetPluralSuffixForItems(IEnumerable<object> items)
    {
        return PluralHelper.GetPluralSuffix(items.Count());
    }
}

internal static class DateTimeExtensions
{
    /// <summary>
    /// Converts to UTC before formatting, so a value whose Kind is Unspecified is treated as local
    /// time, and formats with the invariant culture.
    /// </summary>
    public static string ToUniversalTimeString(this DateTime value)
    {
        return value.ToUniversalTime().ToString(ResourceStrings.GetString(219811), CultureInfo.InvariantCulture);
    }

    public static string ToUniversalTimeStringOrEmpty(this DateTime? value)
    {
        if (!value.HasValue)
        {
            return string.Empty;
        }

        return DateTimeExtensions.ToUniversalTimeString(value.Value);
    }
}

internal static class StringExtensions
{
    public static bool ContainsAny(this string text, string[] values)
    {
        // Ordinal substring test; an empty values array gives false.
        return values.Any(value => text.Contains(value));
    }

    /// <summary>
    /// Splitting on '\r' and '\n' separately still handles CRLF, since the empty piece between them
    /// is dropped.
    /// </summary>
    public static string[] SplitLines(this string text)
    {
        return StringExtensions.SplitTrimmed(text, new char[]
        {
            '\r',
            '\n'
        }, true);
    }

    public static string[] SplitBySpace(this string text)
    {
        return StringExtensions.SplitByChar(text, ' ');
    }

    public static string[] SplitByComma(this string text)
    {
        return StringExtensions.SplitByChar(text, ',');
    }

    public static string[] SplitByColon(this string text)
    {
        return StringExtensions.SplitByChar(text, ':');
    }

    /// <summary>
    /// Empty pieces are removed before trimming, so a whitespace-only piece survives as an empty
    /// string: "a, ,b" split on ',' gives "a", "", "b".
    /// </summary>
    public static string[] SplitTrimmed(this string text, char[] separators, bool trimEntries = true)
    {
        return text.Split(separators, StringSplitOptions.RemoveEmptyEntries)
            .Select(part => trimEntries ? part.Trim() : part)
            .ToArray();
    }

    public static string[] SplitByChar(this string text, char separator)
    {
        return StringExtensions.SplitTrimmed(text, new char[]
        {
            separator
        }, true);
    }

    public static string[] SplitTrimmedByAny(this string text, string[] separators, bool trimEntries = true)
    {
        return text.Split(separators, StringSplitOptions.RemoveEmptyEntries)
            .Select(part => trimEntries ? part.Trim() : part)
            .ToArray();
    }

    public static string[] SplitByString(this string text, string separator)
    {
        return StringExtensions.SplitTrimmedByAny(text, new string[]
        {
            separator
        }, true);
    }

    /// <summary>
    /// Keeps letters and digits (Unicode-aware), '@', space and the listed punctuation, dropping
    /// everything else such as tabs, quotes and underscores.
    /// </summary>
    public static string FilterTokenChars(this string text)
    {
        return new string(text.Where(IsTokenChar).ToArray());
    }

    private static bool IsTokenChar(char c)
    {
        if (char.IsLetterOrDigit(c) || '@' == c)
        {
            return true;
        }

        return ')' == c
            || ',' == c
            || '(' == c
            || ':' == c
            || '>' == c
            || '-' == c
            || '<' == c
            || '$' == c
            || '=' == c
            || '.' == c
            || '/' == c
            || '*' == c
            || ' ' == c;
    }

    public static bool EqualsIgnoreCase(this string text, string other)
    {
        return string.Equals(text, other, StringComparison.OrdinalIgnoreCase);
    }

    public static bool StartsWithIgnoreCase(this string text, string prefix)
    {
        return text.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// NumberStyles.Integer allows surrounding whitespace and a leading sign but no group
    /// separators, so "1,000", null and out-of-range text all return defaultValue.
    /// </summary>
    public static int ToIntOrDefault(this string text, int defaultValue = 0)
    {
        int result;
        if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
        {
            return defaultValue;
        }

        return result;
    }

    public static long ToLongOrDefault(this string text, long defaultValue = 0L)
    {
        long result;
        if (!long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
        {
            return defaultValue;
        }

        return result;
    }

    /// <summary>
    /// RoundtripKind keeps an explicit offset or 'Z'; text without a zone parses as Unspecified and
    /// is then treated as local when converted to UTC. Empty or unparsable text gives null.
    /// </summary>
    public static DateTime? ToNullableDateTime(this string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return default(DateTime?);
        }

        DateTime result;
        if (!DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out result))
        {
            return default(DateTime?);
        }

        return new DateTime?(result.ToUniversalTime());
    }
}

internal static class XmlNodeExtensions
{
    /// <summary>
    /// node[name] finds the first child element with that name. An absent element returns
    /// defaultValue, while a present one is always passed to the converter, whose exceptions
    /// propagate.
    /// </summary>
    public static T GetConverted<T>(this XmlNode node, string name, Func<string, T> converter, T defaultValue = default(T))
    {
        if (node[name] == null)
        {
            return defaultValue;
        }

        return converter.Invoke(node[name].InnerText);
    }

    /// <summary>
    /// Absent element gives DateTime.MinValue; present but malformed text throws from
    /// DateTime.Parse.
    /// </summary>
    public static DateTime GetDateTime(this XmlNode node, string name)
    {
        return XmlNodeExtensions.GetConverted<DateTime>(node, name, text => DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal), DateTime.MinValue);
    }

    /// <summary>
    /// bool.Parse accepts only "true" or "false" in any case, with surrounding whitespace; text
    /// such as "1" throws.
    /// </summary>
    public static bool GetBool(this XmlNode node, string name)
    {
        return XmlNodeExtensions.GetConverted<bool>(node, name, text => bool.Parse(text), false);
    }

    /// <summary>
    /// Every child node of the named element goes to the converter, including text and comment
    /// nodes, not only elements.
    /// </summary>
    public static T[] GetChildArray<T>(this XmlNode node, string name, Func<XmlNode, T> converter)
    {
        if (node[name] == null)
        {
            return new T[0];
        }

        return node[name].ChildNodes.Cast<XmlNode>().Select(child => converter.Invoke(child)).ToArray();
    }

    public static string GetUnescapedText(this XmlNode node, string name)
    {
        if (node[name] == null)
        {
            return string.Empty;
        }

        // Percent-escapes such as "%20" are decoded; an absent element gives an empty string.
        return Uri.UnescapeDataString(node[name].InnerText);
    }

    /// <summary>
    /// Null-conditional access covers a null node, a node without attributes and a missing
    /// attribute alike; the result is never null, falling back to defaultValue and then to an empty
    /// string.
    /// </summary>
    public static string GetAttribute(this XmlNode node, string name, string defaultValue = null)
    {
        string result = node?.Attributes?[name]?.InnerText;
        if (result == null)
        {
            result = defaultValue ?? string.Empty;
        }

        return result;
    }

    /// <summary>
    /// A missing attribute becomes an empty string, which fails to parse and so yields
    /// defaultValue.
    /// </summary>
    public static int GetIntAttribute(this XmlNode node, string name, int defaultValue = 0)
    {
        return StringExtensions.ToIntOrDefault(XmlNodeExtensions.GetAttribute(node, name, null), defaultValue);
    }

    public static long GetLongAttribute(this XmlNode node, string name, long defaultValue = 0L)
    {
        return StringExtensions.ToLongOrDefault(XmlNodeExtensions.GetAttribute(node, name, null), defaultValue);
    }

    public static DateTime? GetNullableDateTime(this XmlNode node, string name)
    {
        return StringExtensions.ToNullableDateTime(XmlNodeExtensions.GetAttribute(node, name, null));
    }
}

/// <summary>
/// Byte-count formatting with binary (1024-based) units.
/// </summary>
public static class ByteSizeFormatter
{
    /// <summary>
    /// Static readonly fields initialize in textual order, so each unit must stay below the one it
    /// multiplies.
    /// </summary>
    private static readonly long Kilobyte = 1024L;
    private static readonly long Megabyte = Kilobyte * 1024L;
    private static readonly long Gigabyte = Megabyte * 1024L;
    private static readonly long Terabyte = Gigabyte * 1024L;

    /// <summary>
    /// Float keeps about seven significant digits, enough for display but not exact for large
    /// counts.
    /// </summary>
    private static float ToKilobytes(long bytes)
    {
        return (float)bytes / (float)ByteSizeFormatter.Kilobyte;
    }

    private static float ToMegabytes(long bytes)
    {
        return (float)bytes / (float)ByteSizeFormatter.Megabyte;
    }

    private static float ToGigabytes(long bytes)
    {
        return (float)bytes / (float)ByteSizeFormatter.Gigabyte;
    }

    private static float ToTerabytes(long bytes)
    {
        return (float)bytes / (float)ByteSizeFormatter.Terabyte;
    }

    /// <summary>
    /// Picks the largest unit not exceeding the value: 1536 is not under 1024 but is under 1048576,
    /// so it formats 1536/1024 = 1.5 with the kilobyte format. Negative counts fall into the first
    /// branch and print as raw bytes.
    /// </summary>
    public static string FormatBytes(long bytes)
    {
        if (bytes < ByteSizeFormatter.Kilobyte)
        {
            return string.Format(ResourceStrings.GetString(219648), (object)bytes);
        }

        if (bytes < ByteSizeFormatter.Megabyte)
        {
            return string.Format(ResourceStrings.GetString(219734), (object)ByteSizeFormatter.ToKilobytes(bytes));
        }

        if (bytes < ByteSizeFormatter.Gigabyte)
        {
            return string.Format(ResourceStrings.GetString(219738), (object)ByteSizeFormatter.ToMegabytes(bytes));
        }

        if (bytes < ByteSizeFormatter.Terabyte)
        {
            return string.Format(ResourceStrings.GetString(219726), (object)ByteSizeFormatter.ToGigabytes(bytes));
        }

        return string.Format(ResourceStrings.GetString(219762), (object)ByteSizeFormatter.ToTerabytes(bytes));
    }

    /// <summary>
    /// Rounded size followed by the exact count with grouped digits, wrapped in two resource
    /// strings.
    /// </summary>
    public static string FormatBytesWithCount(long bytes)
    {
        return ByteSizeFormatter.FormatBytes(bytes) + ResourceStrings.GetString(219750) + ByteSizeFormatter.GroupDigits(bytes) + ResourceStrings.GetString(219526);
    }

    /// <summary>
    /// Groups digits in threes from the right. For 1234567 the reversed text "7654321" batches into
    /// "765", "432", "1". Each batch is reversed back to "567", "234", "1", and the group order is
    /// reversed to "1", "234", "567" before joining with the separator.
    /// </summary>
    private static string GroupDigits(long bytes)
    {
        string separator = ResourceStrings.GetString(219534);
        IEnumerable<IEnumerable<char>> groups = CommonExtensions.Batch<char>(bytes.ToString().Reverse(), 3);
        return string.Join(separator, groups.Select(group => string.Join<char>((string)null, group.Reverse())).Reverse());
    }
}
