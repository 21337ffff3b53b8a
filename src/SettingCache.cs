using System.Collections.Generic;

public static class SettingCache
{
    private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

    public static bool HasValue(string key)
    {
        return !string.IsNullOrEmpty(GetValue(key));
    }

    public static string GetValue(string key,  string defaultValue = null)
    {
        // A null key maps to the empty key, so null and "" share one entry.
        string normalizedKey = key ?? string.Empty;

        // The dictionary is shared and static, so every access locks it.
        lock (values)
        {
            return values.ContainsKey(normalizedKey) && !string.IsNullOrEmpty(values[normalizedKey]) ? values[normalizedKey] : defaultValue;
        }
    }

    public static void SetValue(string key, string value)
    {
        string normalizedKey = key ?? string.Empty;

        lock (values)
        {
            // Null or empty removes the key instead, so HasValue then returns false and GetValue
            // returns the default.
            if (string.IsNullOrEmpty(value))
            {
                values.Remove(normalizedKey);
            }
            else
            {
                if (!values.ContainsKey(normalizedKey))
                {
                    values.Add(normalizedKey, value);
                }

                values[normalizedKey] = value;
            }
        }
    }

    public static void Clear()
    {
        lock (values)
        {
            values.Clear();
        }
    }
}
