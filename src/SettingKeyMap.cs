/*
 * Maps digests to and from string dictionaries keyed by algorithm names, using hexKeys for hex
 * text and base64Keys for base64 text. FromDictionary checks the hex keys first, then the base64
 * keys behind a marker entry, then a single fallback entry read as algorithm 99.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static class SettingKeyMap
{
    public static KeyValuePair<string, string> ToKeyValue(Digest digest)
    {
        Digest target = digest;
        // First throws InvalidOperationException when no hex key maps to the algorithm. For
        // algorithm 4, which two keys share, the key seen first in enumeration wins.
        KeyValuePair<string, int> pair = hexKeys.First(entry => target.Algorithm == entry.Value);
        return new KeyValuePair<string, string>(pair.Key, digest.Hex);
    }

    public static KeyValuePair<string, string> ToKeyValueOrEmpty(Digest digest)
    {
        Digest target = digest;
        KeyValuePair<string, int> pair = base64Keys.FirstOrDefault(entry => target.Algorithm == entry.Value);
        // When nothing matches, as for algorithm 99, FirstOrDefault yields a pair with a null key
        // and 0, and that case returns two empty strings.
        if (pair.Equals(default(KeyValuePair<string, int>)))
        {
            return new KeyValuePair<string, string>(string.Empty, string.Empty);
        }

        return new KeyValuePair<string, string>(pair.Key, digest.Base64);
    }

    public static Digest FromDictionary(Dictionary<string, string> values)
    {
        try
        {
            foreach (KeyValuePair<string, int> entry in hexKeys)
            {
                if (values.ContainsKey(entry.Key))
                {
                    return Digest.FromHex(entry.Value, values[entry.Key]);
                }
            }

            // Base64 keys count only when the marker key holds one specific resource-string value.
            if (values.ContainsKey(ResourceStrings.GetString(101494)))
            {
                if (ResourceStrings.GetString(101474) == values[ResourceStrings.GetString(101494)])
                {
                    foreach (KeyValuePair<string, int> entry in base64Keys)
                    {
                        if (values.ContainsKey(entry.Key))
                        {
                            return Digest.FromBase64(entry.Value, values[entry.Key]);
                        }
                    }
                }
            }

            if (values.ContainsKey(ResourceStrings.GetString(160662)))
            {
                // When the companion key is present alongside the fallback key, the result is
                // empty and the fallback value is never read.
                if (values.ContainsKey(ResourceStrings.GetString(160565)))
                {
                    return Digest.Empty;
                }

                // Trim strips double quotes at both ends, so a quoted value loses its quotes; a
                // null value stays null.
                string tag = values[ResourceStrings.GetString(160662)]
                    ?.Trim('"');
                if (!Digest.FromHex(99,
                        tag)
                    .IsValidLength)
                {
                    return Digest.Empty;
                }

                return Digest.FromHex(99,
                    tag);
            }
        }
        catch (Exception ex)
        {
            // Any exception inside the try, such as one from a null dictionary, is logged here,
            // and Digest.Empty is returned.
            Logger.LogWarning(string.Format(ResourceStrings.GetString(160605),
                ex));
        }

        return Digest.Empty;
    }

    /// <summary>
    /// Seven entries: two keys map to 4, and 99 appears only here, so no base64 form exists for it.
    /// </summary>
    static readonly Dictionary<string, int> hexKeys = new Dictionary<string, int>
    {
        {
            ResourceStrings.GetString(160409), 0
        }
        ,
        {
            ResourceStrings.GetString(159976), 1
        }
        ,
        {
            ResourceStrings.GetString(159757), 2
        }
        ,
        {
            ResourceStrings.GetString(163811), 3
        }
        ,
        {
            ResourceStrings.GetString(163610), 4
        }
        ,
        {
            ResourceStrings.GetString(163649), 4
        }
        ,
        {
            ResourceStrings.GetString(163711), 99
        }
    };

    static readonly Dictionary<string, int> base64Keys = new Dictionary<string, int>
    {
        {
            ResourceStrings.GetString(163375), 0
        }
        ,
        {
            ResourceStrings.GetString(162935), 1
        }
        ,
        {
            ResourceStrings.GetString(162913), 2
        }
        ,
        {
            ResourceStrings.GetString(156568), 3
        }
        ,
        {
            ResourceStrings.GetString(156596), 4
        }
    };
}
