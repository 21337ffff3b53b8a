// Lookups in name/value dictionaries (HTTP headers, form fields, JSON objects), keys matched without regard to case,
// and a dictionary written as JSON-like text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

internal static class DictionaryHelper
{
    // Finds the key: exact first, then ignoring case for string keys.
    public static bool n<TKey, TValue>(IDictionary<TKey, TValue> values, TKey key, out TValue value)
    {
        value = default(TValue);
        if (values == null || key == null)
            return false;
        if (values.TryGetValue(key, out value))
            return true;
        if (key is string name)
        {
            foreach (KeyValuePair<TKey, TValue> pair in values)
            {
                if (pair.Key is string other && string.Equals(other, name, StringComparison.OrdinalIgnoreCase))
                {
                    value = pair.Value;
                    return true;
                }
            }
        }
        return false;
    }

    public static bool HasKey<TValue>(IDictionary<string, TValue> values, string name)
    {
        return n(values, name, out TValue _);
    }

    // The value under the name, or the type's default when there is none.
    public static TValue GetValue<TValue>(IDictionary<string, TValue> values, string name)
    {
        n(values, name, out TValue value);
        return value;
    }

    // The value under the name as text, or defaultValue.
    public static string a(IDictionary<string, object> values, string name, string defaultValue)
    {
        return n(values, name, out object value) && value != null ? value.ToString() : defaultValue;
    }

    // Sets the value under the name, replacing one whose name differs only in case.
    public static void k(IDictionary<string, string> values, string name, string value)
    {
        o(values, name);
        values[name] = value;
    }

    // Removes the name (ignoring case).
    public static void o(IDictionary<string, string> values, string name)
    {
        foreach (string key in values.Keys.Where(key => string.Equals(key, name, StringComparison.OrdinalIgnoreCase)).ToArray())
            values.Remove(key);
    }

    // The dictionary as JSON-like text: "name"<separator>value, one per line when pretty, indented by indent
    // spaces after linePrefix; the names sorted when sortKeys.
    public static string p<T>(IDictionary<string, T> values, int indent, bool pretty, string separator, string linePrefix, bool sortKeys)
    {
        IEnumerable<KeyValuePair<string, T>> pairs = values ?? new Dictionary<string, T>();
        if (sortKeys)
            pairs = pairs.OrderBy(pair => pair.Key, StringComparer.Ordinal);
        string newLine = pretty ? Environment.NewLine : string.Empty;
        string prefix = linePrefix ?? string.Empty;
        string padding = pretty ? new string(' ', Math.Max(0, indent)) : string.Empty;
        var builder = new StringBuilder();
        builder.Append(prefix).Append('{').Append(newLine);
        bool first = true;
        foreach (KeyValuePair<string, T> pair in pairs)
        {
            if (!first)
                builder.Append(',').Append(newLine);
            first = false;
            builder.Append(pretty ? prefix : string.Empty).Append(padding).Append(JsonConvert.ToString(pair.Key)).Append(separator ?? ":").Append(JsonConvert.SerializeObject(pair.Value));
        }
        builder.Append(newLine).Append(pretty ? prefix : string.Empty).Append('}');
        return builder.ToString();
    }
}
