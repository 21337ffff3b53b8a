// The restore state of an archived object, from its x-amz-restore header: ongoing-request="false", expiry-date="...".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

internal sealed class CacheHeaders
{
    private static readonly Regex Ongoing = new Regex("ongoing-request=\"(true|false)\"", RegexOptions.IgnoreCase | RegexOptions.Compiled);
    private static readonly Regex Expiry = new Regex("expiry-date=\"([^\"]+)\"", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>A restore was requested for the object.</summary>
    public bool IsRequested;

    /// <summary>The restore is still running.</summary>
    public bool IsOngoing;

    /// <summary>When the restored copy expires; DateTime.MinValue when there is none.</summary>
    public DateTime ExpiryDate = DateTime.MinValue;

    /// <summary>A restored copy of the archived object is available.</summary>
    public bool IsRestored => this.IsRequested && !this.IsOngoing;

    public static CacheHeaders Parse(Dictionary<string, string> headers)
    {
        CacheHeaders result = new CacheHeaders();
        string value = null;
        foreach (KeyValuePair<string, string> pair in headers)
        {
            if (string.Equals(pair.Key, "x-amz-restore", StringComparison.OrdinalIgnoreCase))
            {
                value = pair.Value;
            }
        }
        if (string.IsNullOrEmpty(value))
        {
            return result;
        }
        result.IsRequested = true;
        Match ongoing = Ongoing.Match(value);
        result.IsOngoing = ongoing.Success && string.Equals(ongoing.Groups[1].Value, "true", StringComparison.OrdinalIgnoreCase);
        Match expiry = Expiry.Match(value);
        DateTime date;
        if (expiry.Success && DateTime.TryParse(expiry.Groups[1].Value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out date))
        {
            result.ExpiryDate = date;
        }
        return result;
    }
}
